// The Login scene as its scene file would hold it: the Login component with its Facebook and guest
// buttons, and the kept object with Gracz, the managers and the ConnectionManager it finds.
using UnityEngine;

namespace Host
{
    public static class LoginScene
    {
        public static void Build()
        {
            KeptObjects();
            var login = Make.Obj<Login>("Login");
            var panel = Make.Obj("LoginPanel");
            Make.Button("FacebookButton", panel, login.FacebookClick, "Login with Facebook");
            Make.Button("GuestButton", panel, login.GuestClick, "Play as guest");
        }

        /// <summary>
        /// Gracz and the managers that react to scene loads live on one object that Singleton keeps
        /// across scenes; so does the ConnectionManager, whose sign-in the later scenes use.
        /// </summary>
        static void KeptObjects()
        {
            var kept = Make.Obj(Singleton<Gracz>.HOLDER_NAME);
            kept.AddComponent<Gracz>();
            kept.AddComponent<AchievementsManager>();
            kept.AddComponent<DailyTasksManager>().DailyTasksUiPrefab = DailyTasksPart.UiPrefab();
            var sound = kept.AddComponent<SoundManager>();
            sound.MusicSource = kept.AddComponent<AudioSource>();
            sound.SfxSource = kept.AddComponent<AudioSource>();
            sound.SpinSoundSource = kept.AddComponent<AudioSource>();
            sound.MainAudioMixer = new UnityEngine.Audio.AudioMixer();
            sound.BackgroundClips = new[] { new AudioClip("Background", 180f) };
            sound.WinSfx = new[] { new AudioClip("Win", 1f), new AudioClip("BigWin", 2f), new AudioClip("MegaWin", 3f) };
            kept.AddComponent<PushBehaviour>();
            Make.Obj<ConnectionManager>("ConnectionManager", kept);
        }
    }
}
