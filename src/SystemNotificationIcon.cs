/// <summary>
/// Max counts the icons, here 3.
/// </summary>
public enum SystemNotificationIcon
{
    Trophy,
    FriendshipPoint,//우정 포인트

    Mission,//미션 완료
    Max,
    Achievement = Trophy,
}
