using UnityEngine;

public static class AdvanceRandom {
	const int maxStraight = 2;
	static int lastTileId = -1;
	static int straightCount = 0;

	public static int Range(int min, int max) {
		return Random.Range (min, max);
	}

	//keeps the preferred tile unless it would make too long a straight of the same tile
	public static int CheckIfStraightRandom(int tileId, int min, int max) {
		if (tileId == lastTileId && straightCount >= maxStraight && max - min > 1) {
			tileId = min + (tileId - min + Random.Range (1, max - min)) % (max - min);
		}
		UpdateStraightRandom (tileId);
		return tileId;
	}

	public static void UpdateStraightRandom(int tileId) {
		if (tileId == lastTileId) {
			straightCount++;
		} else {
			lastTileId = tileId;
			straightCount = 1;
		}
	}
}
