using DarkTonic.MasterAudio;

/// <summary>
/// Plays the game's sounds and music through Master Audio, whose sound groups and playlists are
/// named as the members of SoundName and MusicName.
/// </summary>
public class AudioManger : SingletonBase<AudioManger>
{
    public enum SoundName
    {
        // 界面
        ButtonClick,
        CloseBtClick,
        ClickError,
        StartGame,
        ShowUp,
        UpdateUI,
        Family,
        Gift,
        CashMachine,
        CoinCollision,
        MagnetBlink,
        Turnplate,
        GetAward,
        FireWorkLoop,
        StartEffect,
        CountDown,
        // 跑酷
        AotemanShow,
        AotemanToBig,
        Jump,
        Move,
        Roll,
        HighJump,
        Fly,
        SpeedUp,
        KillSkill,
        Magnet,
        Shield,
        Get,
        GetPacket,
        GetSycee,
        GetJifen,
        Blink,
        Hit,
        BigHit,
        Bang,
        MetalHit,
        CarCrash,
        CollisionSound,
        Dinasour,
        ShockWave,
        Hurt,
        Die,
        Win,
        Loss,
    }

    public enum MusicName
    {
        UIBackground,
    }

    public void PlaySound(SoundName soundName)
    {
        MasterAudio.PlaySound(soundName.ToString());
    }

    public void StopSound(SoundName soundName)
    {
        MasterAudio.StopAllOfSound(soundName.ToString());
    }

    /// <summary>
    /// For sounds named by the data tables, such as a hero's voice.
    /// </summary>
    public void PlaySoundByName(string soundName)
    {
        MasterAudio.PlaySound(soundName);
    }

    public void StopSoundByName(string soundName)
    {
        MasterAudio.StopAllOfSound(soundName);
    }

    public void PlayMusic(MusicName musicName)
    {
        MasterAudio.ChangePlaylistByName(musicName.ToString());
    }

    public void PauseMusic()
    {
        MasterAudio.PausePlaylist();
    }

    public void UnPauseMusic()
    {
        MasterAudio.UnpausePlaylist();
    }
}
