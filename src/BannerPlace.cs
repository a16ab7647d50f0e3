/// <summary>
/// Count (3) is the number of real places; None sits after Count so it is excluded from loops
/// bounded by Count.
/// </summary>
public enum BannerPlace
{
    Title = 0,
    Lobby,
    Contact,
    Count,
    None,

    // The title banners start with the out-of-service notice; Max bounds the real places.
    OutOfService = Title,
    Max = Count,
}
