/*
 * A seat for one red-envelope receiver: its content object starts hidden, and SetData reveals it
 * with the receiver's name and head picture.
 */
using QWData;
using UnityEngine;
using UnityEngine.UI;
using QWLib;


public class MinesweeperPeopleItem : QWMonoBehaviour
{
    private ReceiveRedEnvelopeModel _data;
    private Image _headPic;
    private QWText _name;
    private GameObject _object;
    public uint _index;
    public Vector3 _position;

    protected override void OnInitView()
    {
        base.OnInitView();
        _name = _transform.FindChild<QWText>("GameObject/Text");
        _object = _transform.FindChildObj("GameObject");
        _headPic = _transform.FindChild<Image>("GameObject/Head");
        // World position captured at init and kept public for other code to read.
        _position = _transform.position;
    }

    protected override void onStart()
    {
        base.onStart();
        // Hidden until SetData is called, so empty seats show nothing.
        _object.SetActive(false); 
    }

    public void SetData(ReceiveRedEnvelopeModel data)
    {
        _object.SetActive(true);
        _data = data;
        _name.text = _data.PlayerName;
        _headPic.SetHeadPic(_data.PlayerHeadPic);
    }

 
}
