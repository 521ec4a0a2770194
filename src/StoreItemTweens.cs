/*
 * Whenever the object is enabled, stops each store item's tweens and resets its scale, then one
 * second later starts an endless 1.2x ping-pong scale pulse on one random item.
 */
using UnityEngine;

public class StoreItemTweens : MonoBehaviour
{
    public GameObject[] storeItems;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void AddScaleLoop()
    {
        // The integer overload excludes the upper bound, so only index 0 or 1 is picked.
        int rand = Random.Range(0, 2);
        print("rand " + rand);
        iTween.ScaleTo(storeItems[rand], iTween.Hash(
            "scale", Vector3.one * 1.2f,
            "time", 0.5f,
            "delay", 0,
            "islocal", true,
            "loopType", iTween.LoopType.pingPong));
    }

    private void OnEnable()
    {
        foreach(GameObject obj in storeItems)
        {
            iTween.Stop(obj);
            obj.transform.localScale = Vector3.one;
        }

        Invoke("AddScaleLoop", 1);
    }
}
