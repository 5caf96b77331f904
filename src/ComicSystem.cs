/*
 * Holds the chapter being shown, which ComicToIntro checks each frame for its end.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComicSystem : MonoBehaviour {

    public Chapter currentChapter;
}
