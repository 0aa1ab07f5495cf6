/*
 * Shows four upgrade tracks from the shared PlayerData instance: power, speed, bounciness and
 * offline. Each track is priced at 200 × 1.2^(level − 1), rounded to an integer. Check writes each
 * level and cost into its Text and enables a Button only when Coin covers that cost. Check runs
 * when the panel is enabled and after every purchase. Clicking the panel's own object hides the
 * panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UpgradePanel : MonoBehaviour, IPointerClickHandler
{

    /// <summary>
    /// These are parallel arrays in that same track order, and each needs at least four elements or
    /// Check throws.
    /// </summary>
    [SerializeField] private Text[] levels;
    [SerializeField] private Text[] costs;
    [SerializeField] private Button[] upgrades;

    private void OnEnable()
    {
        Check();
    }
    

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            
        }
    }

    private void Check()
    {

        levels[0].text = $"{PlayerData.Instance.PowerLevel}";
        levels[1].text = $"{PlayerData.Instance.SpeedLevel}";
        levels[2].text = $"{PlayerData.Instance.BouncinessLevel}";
        levels[3].text = $"{PlayerData.Instance.OfflineLevel}";

        // Level 1 costs 200, level 3 costs 288, and level 5 gives 414.72, which rounds to 415.
        costs[0].text = $"{Mathf.RoundToInt(200 * Mathf.Pow(1.2f, PlayerData.Instance.PowerLevel - 1))}";
        costs[1].text = $"{Mathf.RoundToInt(200 * Mathf.Pow(1.2f, PlayerData.Instance.SpeedLevel - 1))}";
        costs[2].text = $"{Mathf.RoundToInt(200 * Mathf.Pow(1.2f, PlayerData.Instance.BouncinessLevel - 1))}";
        costs[3].text = $"{Mathf.RoundToInt(200 * Mathf.Pow(1.2f, PlayerData.Instance.OfflineLevel - 1))}";

        // A button stays enabled when Coin equals the cost exactly.
        if (PlayerData.Instance.Coin < Mathf.RoundToInt(200 * Mathf.Pow(1.2f, PlayerData.Instance.PowerLevel - 1)))
        {
            upgrades[0].interactable = false;
        }
        else
        {
            upgrades[0].interactable = true;
        }
        if (PlayerData.Instance.Coin < Mathf.RoundToInt(200 * Mathf.Pow(1.2f, PlayerData.Instance.SpeedLevel - 1)))
        {
            upgrades[1].interactable = false;
        }
        else
        {
            upgrades[1].interactable = true;
        }
        if (PlayerData.Instance.Coin < Mathf.RoundToInt(200 * Mathf.Pow(1.2f, PlayerData.Instance.BouncinessLevel - 1)))
        {
            upgrades[2].interactable = false;
        }
        else
        {
            upgrades[2].interactable = true;
        }
        if (PlayerData.Instance.Coin < Mathf.RoundToInt(200 * Mathf.Pow(1.2f, PlayerData.Instance.OfflineLevel - 1)))
        {
            upgrades[3].interactable = false;
        }
        else
        {
            upgrades[3].interactable = true;
        }
    }

    /// <summary>
    /// Any id outside 0–3 does nothing. Coin is not compared with the cost here; the price is
    /// subtracted before the level rises.
    /// </summary>
    public void Upgrade(int id)
    {
        switch (id)
        {
            case 0:
                PlayerData.Instance.Coin -= Mathf.RoundToInt(200 * Mathf.Pow(1.2f, PlayerData.Instance.PowerLevel - 1));
                PlayerData.Instance.PowerLevel++;
                Check();
                break;
            case 1:
                PlayerData.Instance.Coin -= Mathf.RoundToInt(200 * Mathf.Pow(1.2f, PlayerData.Instance.SpeedLevel - 1));
                PlayerData.Instance.SpeedLevel++;
                Check();
                break;
            case 2:
                PlayerData.Instance.Coin -= Mathf.RoundToInt(200 * Mathf.Pow(1.2f, PlayerData.Instance.BouncinessLevel - 1));
                PlayerData.Instance.BouncinessLevel++;
                Check();
                break;
            case 3:
                PlayerData.Instance.Coin -= Mathf.RoundToInt(200 * Mathf.Pow(1.2f, PlayerData.Instance.OfflineLevel - 1));
                PlayerData.Instance.OfflineLevel++;
                Check();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The first raycast result must be this object itself, so clicks on a child such as a button
    /// leave the panel open.
    /// </summary>
    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventData, results);

        if (results.Count > 0)
        {
            if (results[0].gameObject == gameObject)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
