/// <summary>
/// 전역 옵션 번호.
/// </summary>
public static class GlobalFunc
{
	public enum eGLOBAL_OPTION
	{
		SZ_MANDATORY_JOB = 12,
	}
}
