/*
 * Offers three head-image sources. Camera and photo library hand off to the upload manager and
 * close this window, while System opens a further selection window on top.
 */
using System;
using QWLib;

public class HeadSelectWindow : WindowBase
{
    private QWButton btnCamera;
    private QWButton btnPhotoLib;
    private QWButton btnSystem;

    public HeadSelectWindow()
    {
    }
    protected override void OnInitView()
    {
        base.OnInitView();
        btnCamera = UITools.findChild<QWButton>(base._transform, "window/Camera", false);
        btnPhotoLib = UITools.findChild<QWButton>(base._transform, "window/PhotoLib", false);
        btnSystem = UITools.findChild<QWButton>(base._transform, "window/System", false);
        btnCamera.onClickFunc = new Action(this.onCameraClick);
        btnPhotoLib.onClickFunc = new Action(this.onPhotoLibClick);
        btnSystem.onClickFunc = new Action(this.onSystemClick);
    }

    private void onCameraClick()
    {
        // The upload manager is started before Close, so the upload flow is under way when this
        // window goes away.
        MonoManagerBase<UploadImageManager, IUploadImageManager>.Instance.begin(UploadImageManager.SourceType.Camera);
        this.Close();
    }

    private void onPhotoLibClick()
    {
        MonoManagerBase<UploadImageManager, IUploadImageManager>.Instance.begin(UploadImageManager.SourceType.PhotosLibrary);
        this.Close();
    }

    private void onSystemClick()
    {
        // Unlike the other two buttons, this does not close the window, so it stays underneath the
        // sub-window.
        WindowManager.AddSubWindow<SystemHeadSelectWindow>(true, true, null);
    }
}
