/*
 * Rolls one weighted weather type the first frame a player exists after each enable. It asks
 * WeatherMgr to spawn num copies at creatPos and sets the child DynamicObjects to that type. On
 * disable it hides all weather and resets those objects to Null.
 */
using UnityEngine;

public class SingleWeather : MonoBehaviour
{
    public weatherRateData[] data;
    public int num;
    [CNName("生成位置偏移")]
    public Vector3 creatPos = Vector3.zero;

    /// <summary>
    /// Cleared in OnEnable, so every enable rolls the weather again.
    /// </summary>
    bool isCreated = false;

    public GameObject dynamicObjectParent;
    private DynamicObject[] dynamicObjects;

    private void OnEnable()
    {
        isCreated = false;
        if (dynamicObjectParent != null)
        {
            // Children are gathered at enable time; DynamicObjects added later are not updated.
            dynamicObjects = dynamicObjectParent.GetComponentsInChildren<DynamicObject>();
        }
    }


    void Update()
    {
        // Waits for a player, because WeatherMgr.SetWeather reads the player's position.
        if (!isCreated && Data.self.CurPlayer != null)
        {
            isCreated = true;
            creatWeather();
        }
    }

    void creatWeather()
    {
        // One draw is compared with the running sum of the rates. With rates 0.3 and 0.5,
        // entry 1 wins when the draw falls between 0.3 and 0.8.
        // If no entry matches, no weather is set.
        float a = Random.Range(0f, 1f);
        float sum = 0f;
        for(int i=0;i<data.Length;i++)
        {
            sum += data[i].rate;

            if(a < sum)
            {
                // isBig is not passed, so the non-big prefab is loaded.
                WeatherMgr.Instance.SetWeather(data[i].type, num, creatPos);
                SetDynamicObjects(data[i].type);
                break;
            }
        }
    }

    void OnDisable()
    {
        if (WeatherMgr.Instance != null)
        {
            WeatherMgr.Instance.HideAllWeather();
        }

        // Resets the dynamic objects to Null even when no weather was chosen.
        SetDynamicObjects(weatherType.Null);
    }

    private void SetDynamicObjects(weatherType type)
    {
        if (dynamicObjectParent == null)
        {
            return;
        }
        for (int i = 0; i < dynamicObjects.Length; i++)
        {
            dynamicObjects[i].SetState(type);
        }
    }
}
/// <summary>
/// One weighted entry for SingleWeather's roll. Entries are scanned in array order, and rate is the
/// width of this entry's slice of the 0–1 draw.
/// </summary>
[System.Serializable]
public class weatherRateData
{
    public weatherType type;
    public float rate;
}
