public enum UnityAdsStatus
{
	// First, so the default (no ad played yet) does not read as SHOWING.
	FINISHED,
	SHOWING
}
