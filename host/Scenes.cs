// The scenes Unity's editor held, built in code with the values its inspector held. Art is blank and named.
using UnityEngine;

namespace ArenaHost
{
    /// <summary>
    /// Builds the prefabs once; the engine then calls Build on each scene load to create that
    /// scene's objects, wired to those prefabs.
    /// </summary>
    public class Scenes
    {
        public Material PlayerTeamMat = new Material { name = "PlayerTeamMat" };
        public Material EnemyTeamMat = new Material { name = "EnemyTeamMat" };
        public GameObject LibPfb, GladPfb, SpawnMasterPfb, AdPfb, DamageTextPfb, TargetCirclePfb;

        static Texture2D Tex(string name) { return new Texture2D(1, 1) { name = name }; }

        public Scenes()
        {
            // Taken out of the scene list, the prefabs get no Update, are found by no Find and
            // survive every scene load.
            LibPfb = Engine.MakeAsset(new GameObject("LibPfb"));
            // Indexed by team: AIScript uses TeamMaterials[Team], so team 1 gets the player colour
            // and team 2 the enemy's; index 0 repeats the player's.
            LibPfb.AddComponent<Library>().TeamMaterials = new Material[] { PlayerTeamMat, PlayerTeamMat, EnemyTeamMat };
            DamageTextPfb = Engine.MakeAsset(new GameObject("DamageTextPfb"));
            DamageTextPfb.AddComponent<GUIText>();
            DamageTextPfb.AddComponent<GuiTextScript>();
            TargetCirclePfb = Engine.MakeAsset(new GameObject("TargetCirclePfb"));
            TargetCirclePfb.AddComponent<TargetCircleScript>();
            // The Renderer is needed because AIScript.Initialize sets its material; the plain,
            // non-trigger Collider is what lets the arena's bound triggers notice a gladiator.
            GladPfb = Engine.MakeAsset(new GameObject("GladPfb"));
            AIScript ai = GladPfb.AddComponent<AIScript>();
            ai.DamageTextPfb = DamageTextPfb;
            ai.MyLib = LibPfb.GetComponent<Library>();
            GladPfb.AddComponent<Renderer>();
            GladPfb.AddComponent<Collider>();
            AdPfb = Engine.MakeAsset(new GameObject("AdPfb"));
            AdPfb.AddComponent<NJAdScript>();
            SpawnMasterPfb = Engine.MakeAsset(new GameObject("SpawnMasterPfb"));
            SpawnMasterScript master = SpawnMasterPfb.AddComponent<SpawnMasterScript>();
            master.GladiatorPfb = GladPfb;
            master.LibPfb = LibPfb;
            master.AdPfb = AdPfb;
        }

        /// <summary>
        /// Index 0 is the menu; 1 builds an arena 12 units from the middle to each spawn, and any
        /// other index builds one of 20.
        /// </summary>
        public void Build(int scene)
        {
            if (scene == 0) BuildMenu();
            else BuildArena(scene == 1 ? 12 : 20);
        }

        void BuildMenu()
        {
            GameObject cam = new GameObject("Main Camera");
            cam.transform.position = new Vector3(0, 1.6f, -5);
            MenuScript menu = cam.AddComponent<MenuScript>();
            cam.AddComponent<SmoothFollow>().enabled = false;
            new GameObject("AdPfb").AddComponent<NJAdScript>();
            GameObject blur = new GameObject("BackgroundBlur");
            blur.SetActive(false);
            menu.BackgroundBlur = blur.transform;
            menu.ThisGameText = Tex("ThisGameText");
            menu.FiveStars = Tex("FiveStars");
            menu.TeamColors = new Texture2D[] { Tex("BluePurple"), Tex("GreyBlack"), Tex("YellowOrange") };
            menu.PlayerTeamMat = PlayerTeamMat;
            menu.EnemyTeamMat = EnemyTeamMat;
            // MapPics, MapSizes and MapMaxes each have two entries, one per map, given in the same
            // order.
            menu.MapPics = new Texture2D[] { Tex("MapPic1"), Tex("MapPic2") };
            menu.MapSizes = new int[] { 1, 5 };
            menu.MapMaxes = new int[] { 5, 10 };
            menu.AllTips = new string[] { "Upgrade your best fighters.", "Shields parry more often.", "Archers hit from afar.",
                "Two-handers crit more often.", "Give your men orders in Tactics." };
            menu.CheckBoxYes = Tex("CheckBoxYes");
            menu.BackButton = Tex("Back");
            menu.NextText = Tex("Next");
            menu.PrevText = Tex("Prev");
            menu.UpText = Tex("Up");
            menu.DownText = Tex("Down");
            menu.SpawnMasterPfb = SpawnMasterPfb;
            menu.LibPfb = LibPfb;
            menu.GladPfb = GladPfb;
            menu.VerCode = "2.0";
        }

        /// <summary>
        /// Spawn1 stands at z = -half facing +z, and Spawn2 at +half, turned 180 degrees to face
        /// it; the ghost camera starts 8 up and 8 behind Spawn1, at (0, 8, -20) for half 12.
        /// </summary>
        void BuildArena(float half)
        {
            new GameObject("Spawn1").transform.position = new Vector3(0, 0, -half);
            GameObject spawn2 = new GameObject("Spawn2");
            spawn2.transform.position = new Vector3(0, 0, half);
            spawn2.transform.eulerAngles = new Vector3(0, 180, 0);
            GameObject ghost = new GameObject("PlayerGhost");
            ghost.transform.position = new Vector3(0, 8, -half - 8);
            ghost.AddComponent<PlayerScript>().TargetCirclePfb = TargetCirclePfb;
            ghost.AddComponent<SmoothFollow>();
            GameObject soundMaster = new GameObject("SoundMaster");
            // Each sound slot is a child of SoundMaster with its own AudioSource, made by Sound
            // below.
            SoundScript sounds = soundMaster.AddComponent<SoundScript>();
            sounds.ParrySound1 = Sound(soundMaster, "ParrySound1");
            sounds.ParrySound2 = Sound(soundMaster, "ParrySound2");
            sounds.SwordHitSound1 = Sound(soundMaster, "SwordHitSound1");
            sounds.SwordHitSound2 = Sound(soundMaster, "SwordHitSound2");
            sounds.SwordHitSound3 = Sound(soundMaster, "SwordHitSound3");
            sounds.DodgeSound1 = Sound(soundMaster, "DodgeSound1");
            sounds.DodgeSound2 = Sound(soundMaster, "DodgeSound2");
            sounds.ArrowShotSound = Sound(soundMaster, "ArrowShotSound");
            sounds.ArrowHitSound = Sound(soundMaster, "ArrowHitSound");
            sounds.GruntSound = Sound(soundMaster, "GruntSound");
            GameObject bounds = new GameObject("ArenaBounds");
            // Four trigger boxes just outside the floor, one a side; the spawn rows stand inside.
            for (int side = 0; side < 4; side++)
            {
                Collider box = bounds.AddComponent<Collider>();
                box.isTrigger = true;
                // Rotating (0, 0, half + 6) by 90 degrees per side puts the centres at +z, +x, -z
                // and -x; for half 12 each lies 18 from the middle, relative to ArenaBounds' own
                // position.
                box.center = Quaternion.Euler(0, 90 * side, 0) * new Vector3(0, 0, half + 6);
                // Ten deep, so for half 12 a box covers 13 to 23 from the middle, starting one
                // unit past the spawns; its length of 2 * half + 22 = 46 makes neighbouring boxes
                // overlap at the corners.
                box.size = side % 2 == 0 ? new Vector3(2 * half + 22, 10, 10) : new Vector3(10, 10, 2 * half + 22);
            }
            // It sits on the same object as the boxes, since a trigger only calls OnTriggerEnter
            // on behaviours of its own object.
            bounds.AddComponent<BoundsCollider>();
            GameObject fps = new GameObject("FPS");
            fps.AddComponent<GUIText>();
            fps.AddComponent<FPSScript>();
        }

        static Transform Sound(GameObject parent, string name)
        {
            GameObject g = new GameObject(name);
            g.AddComponent<AudioSource>();
            g.transform.parent = parent.transform;
            return g.transform;
        }
    }
}
