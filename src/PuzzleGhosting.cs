/*
 * Keeps up to ten preview pieces parented under this object and shows one of them at a time. Reset
 * destroys every stored piece and starts over.
 */
using UnityEngine;
using UnityEngine.UI;

public class PuzzleGhosting : MonoBehaviour
{
    public Animator animator;

    /// <summary>
    /// Fixed at ten slots. Pieces are stored in order by AddBun, so at most ten can be added
    /// between resets.
    /// </summary>
    GameObject[] buns;
    int currentBun = 0;

    public void Reset()
    {
        if (buns == null)
            return;
        for (int i = 0; i<buns.Length; i++)
        {
            if (buns[i] != null)
            {
                Destroy(buns[i].gameObject);
            }
        }
        currentBun = 0;
        buns = new GameObject[10];
    }

    public void AddBun(GameObject obj)
    {
        if (buns == null)
        {
            buns = new GameObject[10];
        }
        // The piece is reparented, centred and scaled to 0.8 so every preview sits in the same
        // spot at the same size.
        obj.transform.parent = transform;
        obj.transform.localRotation = Quaternion.identity;
        obj.transform.localPosition = new Vector3(0, 0, 0);
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        buns[currentBun] = obj;
        currentBun++;
    }

    /// <summary>
    /// Hides every stored piece, then shows only the one at bunId. It expects AddBun to have run
    /// first, because the array is only created there or in Reset.
    /// </summary>
    public void ShowBun(int bunId)
    {
        if (animator != null)
        {
            animator.SetTrigger("Refresh");
        }

        for (int i = 0; i < buns.Length; i++)
        {
            if (buns[i] != null)
            {
                buns[i].SetActive(false);
            }
        }
        if (buns[bunId]!=null)
        {
            buns[bunId].SetActive(true);
        }
    }
}
