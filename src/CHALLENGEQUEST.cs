/// <summary>
/// NONE is last (2), so default(CHALLENGEQUEST) is SUCCESS rather than NONE; check explicitly
/// instead of relying on zero.
/// </summary>
public enum CHALLENGEQUEST : byte		// 챌린지 퀘스트 상태값
{
	SUCCESS,                            // 성공해서 클리어
	FAIL,                               // 실패해서 다시
	NONE                                // 아직 감지 안되서 기본
}
