/*
 * Picks a main-panel component from the current room type during onAwake and adds it to this
 * GameObject. In onStart it hands that panel to the GameController, if there is one. Master rooms
 * get the plain BaseGameMainPanel, and any unlisted room type falls back to the normal panel.
 */
using Beebyte.Obfuscator;
using QWData;
using QWLib;


public class GameMainPanel : QWMonoBehaviour
{
    private BaseGameMainPanel _panel;
    public GameMainPanel()
    {
    }
    protected override void onAwake()
    {
        base.onAwake();
        _panel = makePanel();
    }
    protected override void onStart()
    {
        // The panel is created either way, and this check only skips the hand-off when the
        // controller is missing or destroyed.
        if (!ControllerBase<GameController>.Instance.IsNullOrDestroyed())
        {
            ControllerBase<GameController>.Instance.GameMainUI = _panel;
        }
    }
    private BaseGameMainPanel makePanel()
    {
        BaseGameMainPanel _p;
        switch (DataModule<DataGame>.Instance.room.roomType)
        {
            case RoomType.Normal:
                _p = gameObject.AddComponent<NormalGameMainPanel>();
                break;
            case RoomType.Master:
                _p = gameObject.AddComponent<BaseGameMainPanel>();
                break;
            case RoomType.Match:
                _p = gameObject.AddComponent<MatchGameMainPanel>();
                break;
            case RoomType.PirateShip:
                _p = gameObject.AddComponent<PirateShipGameMainPanel>();
                break;
            default:
                _p = gameObject.AddComponent<NormalGameMainPanel>();
                break;
        }
        return _p;
    }
}
