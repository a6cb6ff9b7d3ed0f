/*
 * String constants naming notices; a sender and its listeners meet only when they use the
 * identical string, and string-keyed dictionaries such as the one in MessageCenter compare
 * case-sensitively. Every value equals its constant's name except SetRoomName and SwitchScene.
 * Because the members are const, their values are copied into each using assembly at compile time,
 * so changing one requires rebuilding those callers.
 */
namespace CR
{
    public class MessageKeys
    {
        /// <summary>
        /// The three avatar keys are separate strings, so a listener on one hears none of the
        /// others.
        /// </summary>
        public const string InstantiateAvatar = "InstantiateAvatar";
        public const string ChangeAvatar = "ChangeAvatar";
        public const string AvatarChanged = "AvatarChanged";

        public const string PlayerNameChange = "PlayerNameChange";
        public const string PlayerLeaveRoom = "PlayerLeaveRoom";
        public const string UpdateRoomPlayer = "UpdateRoomPlayer";

        public const string MaterialItemBtnClick = "MaterialItemBtnClick";

        public const string Enter = "Enter";

        public const string ShowCursor = "ShowCursor";

        public const string OnMaterialChanged = "OnMaterialChanged";
        /// <summary>
        /// The value is "JoinRoom", not the constant's name; code that matches on the raw string
        /// must use "JoinRoom".
        /// </summary>
        public const string SetRoomName = "JoinRoom";
        public const string SwitchPosition = "SwitchPosition";
        public const string LoadScene = "LoadScene";

        public const string LookAtPlayerForward = "LookAtPlayerForward";

        /// <summary>
        /// Paired keys such as ZoomInMiniMap and ZoomOutMiniMap are distinct strings, so each
        /// direction needs its own listener.
        /// </summary>
        public const string ZoomInMiniMap = "ZoomInMiniMap";
        public const string ZoomOutMiniMap = "ZoomOutMiniMap";

        public const string SetMapTeleportBtn = "SetMapTeleportBtn";

        public const string SetMapCloseBtnPos = "SetMapCloseBtnPos";

        public const string TeleportToPos = "TeleportToPos";

        public const string OpenMap = "OpenMap";
        public const string OpenBirdView = "OpenBirdView";

        public const string UpdateCollectObject = "UpdateCollectObject";

        public const string Orientation = "Orientation";

        /// <summary>
        /// Move2NextGuidePoint and Move2NextPoint differ by one word but never match each other,
        /// since lookups compare whole strings.
        /// </summary>
        public const string Move2NextGuidePoint = "Move2NextGuidePoint";

        public const string Move2NextPoint = "Move2NextPoint";

        public const string Move2PrePoint = "Move2PrePoint";

        public const string Move2Position = "Move2Position";

        public const string SetSafeArea = "SetSafeArea";

        public const string SetPerson = "SetPerson";

        public const string RotateScreen = "RotateScreen";

        public const string RefreshVideo = "RefreshVideo";

        public const string LocalPlayerJoin = "LocalPlayerJoin";
        public const string PlayerJoinRoom = "PlayerJoinRoom";

        public const string StopMove = "StopMove";
        public const string CancelMove = "CancelMove";

        /// <summary>
        /// Lock and unlock are separate keys, as are the Hide/Show, Disable/Enable and
        /// StopShareScreen/ShareScreen pairs below; each must be sent and listened for on its own.
        /// </summary>
        public const string LockPlayerPos = "LockPlayerPos";
        public const string UnLockPlayerPos = "UnLockPlayerPos";

        public const string DisableNavigation = "DisableNavigation";

        public const string EnableNavigation = "EnableNavigation";

        public const string Emoji = "Emoji";

        public const string Chat = "Chat";

        public const string Ani = "Ani";

        public const string InitEmoji = "InitEmoji";

        public const string OnInputFieldSelect = "OnInputFieldSelect";

        public const string ReconnectToServer = "ReconnectToServer";

        public const string SwitchPlayMode = "SwitchPlayMode";

        public const string HideLocalPlayer = "HideLocalPlayer";
        public const string ShowLocalPlayer = "ShowLocalPlayer";

        public const string SetPlayModeUI = "SetPlayModeUI";

        public const string DisableSendMsgAll = "DisableSendMsgAll";

        public const string SendStuck = "SendStuck";

        public const string OnPlayerStandUp = "OnPlayerStandUp";

        public const string OnPlayerSitDown = "OnPlayerSitDown";

        public const string MicSwitch = "MicSwitch";

        public const string SetClientType = "SetClientType";

        public const string UploadFile = "UploadFile";

        public const string OnUploadFileFinish = "OnUploadFileFinish";

        public const string FindFollowTarget = "FindFollowTarget";

        public const string Follow = "Follow";

        public const string SendDataChannelMsg = "SendDataChannelMsg";

        public const string BarrageSwitch = "BarrageSwitch";

        public const string FocusOnLiveScreen = "FocusOnLiveScreen";

        public const string StealTheShow = "StealTheShow";

        public const string DanMu = "DanMu";

        public const string DanMuItemHide = "DanMuItemHide";

        public const string JoinLiveRoom = "JoinLiveRoom";

        public const string SendReceiveGift = "SendReceiveGift";

        public const string OnCameraChanged = "OnCameraChanged";

        /// <summary>
        /// LightModeChange and SendLightModeChange are distinct keys; a listener on one is not
        /// called for the other.
        /// </summary>
        public const string LightModeChange = "LightModeChange";

        public const string OnLiveHostJoin = "OnLiveHostJoin";

        public const string OnLiveHostLeave = "OnLiveHostLeave";

        public const string SendLightModeChange = "SendLightModeChange";

        public const string SendLiveRoomInfo = "SendLiveRoomInfo";

        public const string LookAtAudience = "LookAtAudience";

        public const string DeleteRobot = "DeleteRobot";

        public const string AddRobot = "AddRobot";

        public const string OnAudienceNameChanged = "OnAudienceNameChanged";

        /// <summary>
        /// The four scene-stealing keys share a stem but are distinct strings, and no key matches
        /// another by prefix.
        /// </summary>
        public const string SceneStealingMessage = "SceneStealingMessage";
        public const string SceneStealing = "SceneStealing";
        public const string SceneStealingPlayer = "SceneStealingPlayer";
        public const string PlayerSceneStealingMessage = "PlayerSceneStealingMessage";

        /// <summary>
        /// These keys spell "BGM" in upper case while LiveBgmSwitch below writes "Bgm"; as
        /// case-sensitive strings they never collide.
        /// </summary>
        public const string PauseBGM = "PauseBGM";

        public const string PlayBGM = "PlayBGM";

        public const string ChangeBGM = "ChangeBGM";

        public const string GetNextBGM = "GetNextBGM";

        public const string ShowAvatar = "ShowAvatar";

        public const string SendMessageSwitch = "SendMessageSwitch";

        public const string MuteAll = "MuteAll";

        public const string DisablePlayerCamera = "DisablePlayerCamera";

        public const string EnablePlayerCamera = "EnablePlayerCamera";

        public const string Feature = "Feature";

        /// <summary>
        /// SetVolume, SetSceneVolume and SetUserVolume are three separate keys.
        /// </summary>
        public const string SetVolume = "SetVolume";

        public const string SetSceneVolume = "SetSceneVolume";
        
        public const string SetUserVolume = "SetUserVolume";

        public const string VlcTexture = "VlcTexture";

        public const string CheckDoubleClickMove = "CheckDoubleClickMove";

        public const string CheckWalk = "CheckWalk";

        public const string CheckCameraMove = "CheckCameraMove";

        public const string OnPlayerDespawned = "OnPlayerDespawned";

        public const string Screenshot = "Screenshot";

        public const string SelectPlayer = "SelectPlayer";

        public const string StopShareScreen = "StopShareScreen";

        public const string ShareScreen = "ShareScreen";

        public const string MotionSwitch = "MotionSwitch";

        public const string BGMSwitch = "BGMSwitch";

        public const string TextMessageSwitch = "TextMessageSwitch";

        public const string HotWordSwitch = "HotWordSwitch";

        public const string PlayAni = "PlayAni";

        public const string LocalPlayerNavMeshDestinationChanged = "LocalPlayerNavMeshDestinationChanged";

        /// <summary>
        /// The value starts lower-case, "switchScene"; a case-sensitive lookup with "SwitchScene"
        /// finds nothing.
        /// </summary>
        public const string SwitchScene = "switchScene";

        public const string JoinGroupChat = "JoinGroupChat";

        public const string Asr = "Asr";

        public const string UpdateMaterial = "UpdateMaterial";

        public const string FollowDistance = "FollowDistance";

        public const string RequestProxy = "RequestProxy";

        public const string BroadcastH5 = "BroadcastH5";
        public const string BroadcastRemote = "BroadcastRemote";
        public const string AdminSelectArea = "AdminSelectArea";

        /// <summary>
        /// RandomSeat and CancelRandomSit spell their nouns differently, so refer to the constants
        /// rather than retyping the strings.
        /// </summary>
        public const string RandomSeat = "RandomSeat";
        
        public const string CancelRandomSit = "CancelRandomSit";
        
        public const string PlaySceneEff = "PlaySceneEff";

        public const string LiveBgmSwitch = "LiveBgmSwitch";
        
        public const string SetCameraRotation = "SetCameraRotation";
        
        public const string AdminSelectGo = "AdminSelectGo";
    }
}
