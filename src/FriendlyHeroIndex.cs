/// <summary>
/// Four hero positions, Zero to Three, valued zero to three.
/// </summary>
public enum FriendlyHeroIndex
{
	Zero,
	One,
	Two,
	Three,
}
