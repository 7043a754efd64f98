// The device's part: the player's taps that the start needs (accept the agreement on first start,
// then "EnterGame"), handed to the game's own buttons as a touch would.
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    readonly System.Collections.Generic.HashSet<Transform> _tapped = new System.Collections.Generic.HashSet<Transform>();

    void Update()
    {
        AgreementNotifyWindow agreement = FindObjectOfType<AgreementNotifyWindow>();
        if (agreement != null)
        {
            Tap(agreement.transform.Find("window/Icon/btnOK"));
            return;
        }
        UpdatePanel update = FindObjectOfType<UpdatePanel>();
        if (update != null)
        {
            Tap(update.transform.Find("EnterGame"));
        }
    }

    void Tap(Transform target)
    {
        if (target != null && target.gameObject.activeInHierarchy && _tapped.Add(target))
        {
            target.GetComponent<Button>().onClick.Invoke();
        }
    }
}
