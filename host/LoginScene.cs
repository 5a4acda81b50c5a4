// The Login scene as its scene file would hold it: the Login component with its Facebook and guest
// buttons, the ConnectionManager object, and the kept object with Gracz and the managers.
using UnityEngine;

namespace Host
{
    public static class LoginScene
    {
        public static void Build()
        {
            KeptObjects();
            Make.Obj<ConnectionManager>("ConnectionManager");
            var login = Make.Obj<Login>("Login");
            var panel = Make.Obj("LoginPanel");
            Make.Button("FacebookButton", panel, login.FacebookClick, "Login with Facebook");
            Make.Button("GuestButton", panel, login.GuestClick, "Play as guest");
        }

        /// <summary>Gracz and the managers that react to scene loads live on one object kept across scenes.</summary>
        static void KeptObjects()
        {
            if (GameObject.Find("Singletons") != null) return;
            var kept = Make.Obj("Singletons");
            kept.AddComponent<Gracz>();
            kept.AddComponent<AchievementsManager>();
            kept.AddComponent<DailyTasksManager>();
            var sound = kept.AddComponent<SoundManager>();
            sound.MusicSource = kept.AddComponent<AudioSource>();
            sound.SfxSource = kept.AddComponent<AudioSource>();
            sound.SpinSoundSource = kept.AddComponent<AudioSource>();
            Object.DontDestroyOnLoad(kept);
        }
    }
}
