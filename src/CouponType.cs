/// <summary>
/// Two coupon kinds, Personal (0) and Group (1), numbered by declaration order.
/// </summary>
public enum CouponType
{
	Personal,
	Group,
}
