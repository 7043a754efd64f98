/*
 * Shows one numbered child marker for a locked target, and hides the whole object at start.
 */
using UnityEngine;

public class LockFishMark : MonoBehaviour {

	// Use this for initialization
	void Start () {
        this.gameObject.SetActive(false);
    }

    public void SetTargetMark(int target)
    {
        int num = this.transform.childCount;
        for (int i = 0; i < num; i++) {
            this.transform.GetChild(i).gameObject.SetActive(false);
        }

        if (0 == target)
        {
            return;
        }

        // The target is formatted to two digits, so target 3 shows child "03".
        transform.Find(target.ToString("00")).gameObject.SetActive(true);
    }
}
