public enum UnityAdsStatus
{
	SHOWING,
	FINISHED
}
