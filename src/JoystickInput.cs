/*
 * On-screen joystick that aims the local player's gun. Screen points are converted to world points
 * through the UI camera, and the gun direction is the vector from the back image's centre to the
 * touch. The thumb follows the touch but is held to a circle of radius size around its home
 * position. The images are opaque while touched, and on release they fade back while the thumb
 * tweens home.
 */
using DG.Tweening;
using QWLib;
using UnityEngine;
using UnityEngine.UI;

public class JoystickInput : UserInputBase, IJoyStick, IUserInput
{
    bool _enable;             
    float size;
    Image _backOBj;
    Image _thumbOBj;
    Vector3 _sourcePt;
    public bool isEnable
    {
	    get { return _enable; }
	    set {
            _enable = value;
            gameObject.SetActive(value);

            // Setting the flag always starts the dim fade, even when enabling.
            setAlpha(0.5f, 0.3f);
	    }
    }

    protected override void onAwake()
    {
        gameObject.layer = LayerMask.NameToLayer("JoyStick");

        _backOBj = UITools.findChild<Image>(_transform, "back");
        _thumbOBj = UITools.findChild<Image>(_transform, "back/thumb");

        _thumbOBj.gameObject.layer = LayerMask.NameToLayer("JoyStick");
        _backOBj.gameObject.layer = LayerMask.NameToLayer("JoyStick");

        // Radius in world units is half the back image's width, times the root's lossy x scale and
        // the back image's local x scale. For example, width 200, lossy scale 0.01 and local scale
        // 1 give 1.
        size = _backOBj.rectTransform.rect.width * 0.5f * _transform.lossyScale.x;
        size *= _backOBj.transform.localScale.x;
    }
    void Start()
    {
        // The thumb's starting world position becomes its home and the centre of the clamp circle
        // in press.
        _sourcePt = _thumbOBj.transform.position;

        setActive( false );
    }
    void OnDrawGizmos()
    {
        if( _backOBj == null )
            _backOBj = UITools.findChild<Image>(transform, "back");
        if( _thumbOBj == null )
            _thumbOBj = UITools.findChild<Image>(transform, "back/thumb");

        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere( _backOBj.transform.position, size );
    }
    public bool inSelf(Vector3 point)
    {
        if(!_enable)
            return false;

        var touchPt = getPt(point);
        var dis = Vector3.Distance(touchPt, _backOBj.transform.position);

        return dis < size;
    }
    Vector3 getDirect( Vector3 point )
    {
        // Z is dropped from the centre so the direction lies in the screen plane.
        return point - new Vector3( _backOBj.transform.position.x, _backOBj.transform.position.y, 0 );
    }
    Vector3 getPt( Vector3 point )
    {
        var ptView = new Vector2(point.x, point.y);
        var ptWorld = GameController.Instance.theUICamera.ScreenToWorldPoint(ptView);

        return new Vector3(ptWorld.x, ptWorld.y, 0);
    }
    void setAlpha(float back, float thumb)
    {
        if( _backOBj != null )
            _backOBj.DOFade( back, 0.5f );

        if( _thumbOBj != null )
            _thumbOBj.DOFade( thumb, 0.5f );
    }
    public override void Init()
    {
        setActive( false );
        base.Init();
    }
    public override void down(Vector3 point)
    {
	    setActive(true);

        var touchPt = getPt(point);
        _thumbOBj.transform.position = touchPt;
        GameController.Instance.userSeatMgr.getSelfSeat().theGun.setDirect( getDirect(touchPt), false );

        base.down(point);
    }
    public override void press(Vector3 point)
    {
        setActive(true);

        Vector3 pt = getPt( point );
        Vector3 direct = getDirect( pt );
        GameController.Instance.userSeatMgr.getSelfSeat().theGun.setDirect( direct, false );

        float d = Vector3.Distance(pt, _backOBj.transform.position);
        // Outside the radius the thumb is placed on the circle around home. Angle returns 0 to 180
        // degrees, so the sign of y comes from direct.y. For example, direct (0,-2) gives 90
        // degrees and v = (0, -size).
        if( d > size )
        {
            Vector3 v = Vector3.zero;
            float a = Vector3.Angle( direct, Vector3.right);
	        v.x = this.size * Mathf.Cos(a*Mathf.Deg2Rad);
            if( direct.y > 0 )
            {
	            v.y = this.size * Mathf.Sin(a*Mathf.Deg2Rad);
            }
            else
            {
	            v.y = -this.size * Mathf.Sin(a*Mathf.Deg2Rad);
            }
            _thumbOBj.transform.position = _sourcePt + v;
        }
        else
        {
            _thumbOBj.transform.position = pt;
        }

        base.press(point);
    }
    public override void up()
    {
	    setActive( false );
        base.up();
    }
    void setActive(bool flag=true)
    {
	    if( flag )
	    {
		    setAlpha(1, 1);		    
	    }
	    else
	    {
		    setAlpha(0.5f, 0.3f);
            _thumbOBj.transform.DOMove( _sourcePt, 0.1f );
	    }
    }
}
