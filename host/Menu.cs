// The start of Zumbiblocks (not part of the game): level 0 (the gamecontroler with all its menus read, and the Main Camera),
// level 2 (the menu backdrop) and the menu's prefabs. Scenes hold no art: blank placeholders stand in for it.
using System.IO;
using UnityEngine;

namespace Host
{
    public static class Menu
    {
        /// <summary>
        /// Prefabs fills these two and Start copies them into the gamecontroler, so Prefabs has to
        /// run first; otherwise the gamecontroler gets the fields' default null.
        /// </summary>
        static Transform manequim, itempivo;

        public static void Prefabs()
        {
            GameObject m = Game.Obj("manequim");
            sc_manequim sm = m.AddComponent<sc_manequim>();
            // Only the leg animator is given a clip, "standing"; the arm animator is made with
            // none.
            sm.animadorleg = Game.Obj("animadorleg", m.transform, 0, 0, 0);
            Game.Clips(sm.animadorleg, "standing");
            sm.animadorarm = Game.Obj("animadorarm", m.transform, 0, 1, 0);
            sm.skinpart = new[] { Game.Shape("cabeca", m.transform, 0, 1.7f, 0).transform, Game.Shape("maos", m.transform, 0, 1, 0).transform };
            sm.shirtpart = new[] { Game.Shape("camisa", m.transform, 0, 1.3f, 0).transform };
            sm.bearpos = Game.Obj("bearpos", m.transform, 0, 1.6f, 0.1f).transform;
            manequim = Game.Prefab(m);
            itempivo = Game.Prefab(Game.Obj("itempivo"));
        }

        public static void Start()
        {
            GameObject c = Game.Obj("Main Camera", null, 0, 1, -10);
            c.AddComponent<Camera>();
            // to_fov starts at 60, the same as the starting fieldOfView of the stub Camera.
            c.AddComponent<sc_camcript>().to_fov = 60;
            c.AddComponent<AudioListener>();

            GameObject g = Game.Obj("gamecontroler");
            sc_gamecontrol gc = g.AddComponent<sc_gamecontrol>();
            gc.cam = c.transform;
            gc.playernick = "player";
            gc.guiskin = Game.Skin("guiskin");
            gc.guisking = Game.Skin("guisking");
            gc.guiskinerr = Game.Skin("guiskinerr");
            gc.guiSlist = Game.Skin("guiSlist");
            gc.newgui_square = Game.Skin("newgui_square");
            gc.newgui_square2 = Game.Skin("newgui_square2");
            gc.newgui_square3 = Game.Skin("newgui_square3");
            gc.newhud = new[] { Game.Tex("newhud0", 400, 40), Game.Tex("newhud1", 200, 40), Game.Tex("newhud2", 400, 40) };
            gc.menulogo = Game.Tex("menulogo", 512, 256);
            gc.fscreenbuton = Game.Tex("fscreenbuton", 32, 32);
            gc.SL_line = Game.Tex("SL_line", 1, 32);
            gc.backsprite = Game.Tex("backsprite", 64, 64);
            gc.enabledsign = Game.Tex("enabledsign");
            gc.disabledsign = Game.Tex("disabledsign");
            gc.searchsign = Game.Tex("searchsign");
            gc.ref_sign = Game.Tex("ref_sign");
            gc.lockicon = Game.Tex("lockicon");
            gc.backitem = Game.Tex("backitem", 64, 64);
            gc.skymaterial = new Material("sky");
            // Index 0 is Portuguese and index 1 English, and each language object is made a child
            // of the gamecontroler.
            gc.language = new[] { Language(g, "portugues"), Language(g, "english") };
            gc.botaosizereload = new[] { 220, 200 };
            gc.botaosizeaim = new[] { 220, 200 };
            // itemtosell lists every catalogue index once, in order: a catalogue of five items
            // gives {0, 1, 2, 3, 4}. shoparray has the same length and starts as all zeros.
            gc.itemlist = Items.Catalogue(g.transform);
            gc.itemtosell = new int[gc.itemlist.Length];
            for (int i = 0; i < gc.itemtosell.Length; i++) gc.itemtosell[i] = i;
            gc.shoparray = new int[gc.itemtosell.Length];
            // Ten slots: the first two hold 0 and 8, and the other eight hold -1.
            gc.invent = new[] { 0, 8, -1, -1, -1, -1, -1, -1, -1, -1 };
            gc.ipstoconec = new[] { "127.0.0.1" };
            gc.manequimfab = manequim;
            gc.itempivofab = itempivo;
            // These fields take whatever Match holds when Start runs, so if Match reassigns them
            // later, the gamecontroler keeps the old references.
            gc.playerprefab = Match.player;
            gc.spawnerprefab = Match.spawner;
            gc.matchcontrollerprefab = Match.matchcontroller;
            gc.matchdataprefab = Match.matchdata;
            Backdrop();
        }

        /// <summary>
        /// Makes one child of the gamecontroler named after the file, with the texture "flag_" +
        /// file and every line of the data file file + ".txt" as its phrases. For example,
        /// "english" gives flag_english and english.txt.
        /// </summary>
        static sc_linguajar Language(GameObject g, string file)
        {
            sc_linguajar l = Game.Obj(file, g.transform, 0, 0, 0).AddComponent<sc_linguajar>();
            l.flag = Game.Tex("flag_" + file);
            // File.ReadAllLines throws if that file is missing, which ends Start here, before the
            // later gamecontroler fields and Backdrop are reached.
            l.frase = File.ReadAllLines(Game.Data(file + ".txt"));
            return l;
        }

        public static void Backdrop()
        {
            Game.Shape("cenario", null, 0, 0, 0);
        }
    }
}
