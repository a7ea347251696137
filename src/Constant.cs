/// <summary>
/// 상수.
/// </summary>
public static class Constant
{
	public const float PI = 3.14159265f;
	public const float PI2 = PI * 2f;
}
