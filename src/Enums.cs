namespace CR
{
    public enum StayStatus
    {
        Enter,
        Stay,
        Exit
    }

    /// <summary>
    /// Page commands, one for each payload class: AnimationData, ChatData, EmojiData, BroadCastData, EffectData.
    /// </summary>
    public enum Command
    {
        Animation,
        Chat,
        Emoji,
        Broadcast,
        Effect
    }

    public enum CameraType
    {
        FirstPerson,
        ThirdPerson,
        BirdView
    }

    public enum PlayMode
    {
        Free,
        Guide
    }

    public enum AvatarPart
    {
        Hair,
        Face,
        Top,
        Bottom,
        Shoes
    }
}
