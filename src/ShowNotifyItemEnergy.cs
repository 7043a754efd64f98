/*
 * Energy notice that writes the same message into a second TextLight child as well as the base
 * Text.
 */
using UnityEngine.UI;
using QWLib;

public class ShowNotifyItemEnergy : ShowNotifyItem {

    Text textLight;

    protected override void onAwake() {
        base.onAwake();
        textLight = UITools.findChild<Text>(transform, "TextLight");
    }

    protected override void init(string msg) {
        base.init(msg);
        textLight.text = msg;
    }
}
