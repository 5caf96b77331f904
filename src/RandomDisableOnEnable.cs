/*
 * On enable, hides one random object from the list and shows the rest. With alternateDisable, the
 * static lastDisable alternates between the full range and a limited one. After a full-range pick,
 * the next enable draws only from 0 up to that pick, then the next is full again. For example,
 * with 4 objects and a pick of 2, the next draw is from 0 to 2.
 */
using UnityEngine;

public class RandomDisableOnEnable : MonoBehaviour {

    public GameObject[] objectsToDisable;

    public bool alternateDisable;

    public int objectsToDisableAmount = 1;

    public static int lastDisable = -1;

    private void OnEnable() {

        int highestIndex = lastDisable;
        if (highestIndex == -1 || !alternateDisable) {
            highestIndex = objectsToDisable.Length-1;
        }
        int random = AdvanceRandom.Range(0, highestIndex + 1);

        for (int i = 0; i < objectsToDisable.Length; i++) {
            // Each object is switched off and then on again, except the chosen one.
            objectsToDisable[i].SetActive(false);
            if (i != random)
                objectsToDisable[i].SetActive(true);
        }

        // Stores the pick only after a full-range draw, so a limited draw always clears it.
        if (lastDisable == -1 && alternateDisable) {
            lastDisable = random;
        } else {
            lastDisable = -1;
        }



    }
}
