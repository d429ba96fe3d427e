// Stand-in for Master Audio (Dark Tonic): the sound device; each call prints a line naming the sound.
using System;

namespace DarkTonic.MasterAudio
{
    /// <summary>Plays the sound groups and the music playlist by name.</summary>
    public static class MasterAudio
    {
        public static void PlaySound(string sType)
        {
            Console.WriteLine("Sound: play " + sType);
        }

        public static void StopAllOfSound(string sType)
        {
            Console.WriteLine("Sound: stop " + sType);
        }

        public static void ChangePlaylistByName(string playlistName)
        {
            Console.WriteLine("Music: play " + playlistName);
        }

        public static void PausePlaylist()
        {
            Console.WriteLine("Music: pause");
        }

        public static void UnpausePlaylist()
        {
            Console.WriteLine("Music: resume");
        }
    }
}
