/// <summary>
/// Event keys for hall replies such as the room list, user head, nickname, matches and uploads.
/// </summary>
public enum Event_Hall
{
    recvRoomList,
    recvAuthenticationStatus,
    recUserHead,
    recUserNickChged,
    recvAdNotify,
    recvMatchList,
    recvMatchSignUp,
    recvMatchDetailRank,
    recvMatchDetailReward,
    recvUploadCheck,
    recvFingerHide,
    recvSubmitCustomPic
}
