/*
 * Records a chosen head image: when this object's Toggle turns on, the name of its Image sprite
 * becomes the account manager's temporary head name.
 */
using QWLib;
using UnityEngine;
using UnityEngine.UI;

public class HeadItem : MonoBehaviour
{

    void Awake()
    {
        Toggle tog = gameObject.GetComponent<Toggle>();
        if (tog == null) {
            Debug.LogError("Toggle is not exist!");
            return;
        }
        tog.onValueChanged.AddListener(ld);
    }
    void sendMsg(bool value)
    {
        if (value) {
            // Every ".png" is removed, so a sprite named "head_03.png" stores "head_03".
            AccountManger.Instance.TempHeadName = transform.GetComponent<Image>().sprite.name.Replace(".png", string.Empty);
        }
    }
    void ld(bool value)
    {
        this.sendMsg(value);
    }
}
