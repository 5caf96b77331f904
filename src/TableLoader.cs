/*
 * Holds references for building a table list: holder, prefab, asset list, toggle group and an
 * initialized flag.
 */
using UnityEngine;
using UnityEngine.UI;
public class TableLoader : MonoBehaviour {

    public RectTransform tableHolder;
    public GameObject table;

    public AssetList bunList;

    public bool initialized;
    public ToggleGroup toggleGroup;

}
