/// <summary>
/// Tutorial 첫 캐릭터 뽑기 결과 데이터 저장용 class
/// </summary>
public class TutorialCreatureGetData 
{
    /// <summary>
    /// The IDs are kept so later tutorial steps can refer to the drawn character.
    /// </summary>
    public long instanceID;
    public long potentialInstanceID;
}
