/*
 * Keeps the names of collected items and drives the solenoid-building panel. Pickups call
 * PopulateItemList, which shows the matching inventory icon and reveals the draggable piece with
 * the same name. DropHandler calls HandleItemPlaced as each piece lands, which hides that piece's
 * icon; the third placement shows the congratulation panel, enables the solenoid in the scene and
 * removes the MakeSolenoid trigger. HideMakeSolenoidPanel sets timeScale back to 1, undoing a
 * pause such as the one MakeSolenoid applies when its trigger is entered.
 */
using System.Collections.Generic;
using UnityEngine;

public class CollectedItemsManager : MonoBehaviour
{

    [SerializeField] private GameObject solenoidInScene;
    [SerializeField] private GameObject makeSolenoidPanel;
    [SerializeField] private GameObject congratPanel;
    [SerializeField] private GameObject CollectedUI;

    private GameObject draggable;
    private GameObject drag_1;
    private GameObject drag_2;
    private GameObject drag_3;
    private MakeSolenoid makeSolenoid;
    private List<string> CollectedItemsList = new List<string>();
    private List<string> putItemList = new List<string>();

    private void Start()
    {
        makeSolenoid = FindObjectOfType<MakeSolenoid>();
        // The draggable pieces are expected to be the first three children of the panel's third
        // child, and their GameObject names must match the item ids.
        draggable = makeSolenoidPanel.transform.GetChild(2).gameObject;
        drag_1 = draggable.transform.GetChild(0).gameObject;
        drag_2 = draggable.transform.GetChild(1).gameObject;
        drag_3 = draggable.transform.GetChild(2).gameObject;
    }
    public bool HasElement(string name)
    {
        return CollectedItemsList.Contains(name);
    }
    public void PopulateItemList(string name)
    {
        // This is a List, so collecting the same name twice stores it twice; HasElement only asks
        // whether the name is present.
        CollectedItemsList.Add(name);
        UpdateCollectedUi(name, true);

        if (drag_1.name == name)
        {
            drag_1.SetActive(true);
        }
        else if (drag_2.name == name)
        {
            drag_2.SetActive(true);
        }
        else if (drag_3.name == name)
        {
            drag_3.SetActive(true);
        }
    }
    private void UpdateCollectedUi(string name, bool showCollected)
    {
        CollectedUI.SetActive(true);
        // Only Charger, Magnet and Magnet1 map to icons (children 0, 1 and 2); any other name only
        // makes the panel visible.
        if(name == "Charger")
        {
            CollectedUI.transform.GetChild(0).gameObject.SetActive(showCollected);
        }else if (name == "Magnet")
        {
            CollectedUI.transform.GetChild(1).gameObject.SetActive(showCollected);
        }else if(name == "Magnet1")
        {
            CollectedUI.transform.GetChild(2).gameObject.SetActive(showCollected);
        }
    }

    public void HandleItemPlaced(string name)
    {
        putItemList.Add(name);
        UpdateCollectedUi(name, false);
        // This counts placements, not distinct names. For example, dropping Charger, Magnet and
        // Magnet1 brings the count to 3, and the build completes on that third drop.
        if (putItemList.Count > 2)
        {
            Debug.Log("Congratulations you have made a solenoid. Now use it too cross the water");
            congratPanel.SetActive(true);
            solenoidInScene.SetActive(true);
            makeSolenoid.DestroyTrigger();
            CollectedUI.SetActive(false);

        }
    }
    public void ShowMakeSolenoidPanel()
    {
        makeSolenoidPanel.SetActive(true);
    }
    public void HideMakeSolenoidPanel()
    {
        makeSolenoidPanel.SetActive(false);
        Time.timeScale = 1f;
    }
}
