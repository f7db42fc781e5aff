// The start of Zumbiblocks (not part of the game): the item catalogue the gamecontroler holds, with each item's hand prefab
// (what the player holds), its ground prefab (what lies on the map) and, for guns, its ammo pick-up. Blank placeholders stand in for art.
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Builds one hand prefab, one ground prefab and a sprite for every item id, plus an ammo
    /// pick-up for guns. It also hands out sc_item copies of the catalogue.
    /// </summary>
    public static class Items
    {
        /// <summary>
        /// The index into names is the item id. tipos, prices, hand, ground, ammo and sprites are
        /// parallel arrays indexed the same way, so an entry added here needs a matching entry in
        /// tipos and prices.
        /// </summary>
        public static readonly string[] names = { "Pistola", "Espingarda", "Fuzil", "Bazuca", "Taco", "Facao", "Bandagem", "Kit medico",
            "Faca", "Granada", "Sinalizador", "Radio", "Barricada", "Mina", "Armadilha", "Arame farpado", "Tabua" };
        /// <summary>
        /// These values follow the builder used in Prefabs: 0 for Gun (ids 0 to 3), 2 for Melee, 3
        /// for Consumable, 4 for Throwable, 5 for Fortification and 1 for the plain Tabua. A value
        /// of 0 also decides who gets an ammo pick-up, and 3 or more makes Ground set ammo to 1.
        /// </summary>
        static readonly int[] tipos = { 0, 0, 0, 0, 2, 2, 3, 3, 2, 4, 4, 3, 5, 5, 5, 5, 1 };
        static readonly int[] prices = { 100, 350, 600, 1200, 80, 150, 30, 100, 40, 80, 30, 250, 120, 200, 150, 100, 20 };
        public static Transform[] hand = new Transform[names.Length];
        public static Transform[] ground = new Transform[names.Length];
        /// <summary>
        /// Only ids with tipo 0 get an entry here. Every other slot stays null.
        /// </summary>
        public static Transform[] ammo = new Transform[names.Length];
        static Texture[] sprites = new Texture[names.Length];

        /// <summary>
        /// Every id from 0 to 16 must have hand[id] set before the final loop, because that loop
        /// calls hand[i].GetComponent for each i. Match.Prefabs must have run first for the
        /// projectile and construction references.
        /// </summary>
        public static void Prefabs()
        {
            // Arguments run in order: animation prefix, auto, bullets, damage, rate, spread, max
            // ammo, reload amount, receiver ammo, bullet prefab, recoil, noise. The pistol, for
            // example, has damage 20, a 12-round magazine and 24 receiver ammo.
            Gun(0, "pistol", false, 1, 20, 4, 1.5f, 12, 12, 24, Match.bullet, 5, 60);
            Gun(1, "rifle", false, 6, 12, 1.2f, 8, 6, 1, 12, Match.bullet, 10, 100);
            Gun(2, "rifle", true, 1, 18, 10, 3, 30, 30, 60, Match.bullet, 15, 120);
            // Only the bazooka fires Match.rocket, so only it gets the lower force of 40 inside
            // Gun.
            Gun(3, "rifle", false, 1, 150, 0.5f, 0, 1, 1, 2, Match.rocket, 0, 150).GetComponent<sc_gunscript>().isbazuka = true;
            Melee(4, true, 25, 60, 2);
            Melee(5, false, 40, 70, 2.2f);
            Consumable(6, 5, true, false);
            Consumable(7, 50, false, false);
            Melee(8, false, 20, 40, 1.6f);
            Throwable(9, Match.grenade, false, false, 100).isgrenade = true;
            // The flare hand prefab gets its own Light with range 15, matching the thrown
            // Match.flare.
            Throwable(10, Match.flare, true, true, 60).gameObject.AddComponent<Light>().range = 15;
            Consumable(11, 0, false, true);
            // Ids 12 to 15 map to fabid 0 to 3, which is Match.constructions[0..3]: barricade,
            // mine, trap and wire.
            for (int i = 12; i <= 15; i++) Fortification(i, i - 12);
            // Tabua has no behaviour script, only the renderer that Hand adds.
            hand[16] = Hand(16);
            for (int i = 0; i < names.Length; i++)
            {
                sprites[i] = Game.Tex("sprite_" + names[i], 64, 64);
                // Non-gun hand prefabs have no sc_gunscript, so null is passed and Ground adds no
                // gun script to them.
                ground[i] = Ground("chao_" + names[i], i, hand[i].GetComponent<sc_gunscript>());
                if (tipos[i] == 0) ammo[i] = Ground("municao_" + names[i], i, null);
            }
        }

        /// <summary>
        /// Needs Prefabs to have run, since it reads hand and sprites. It creates one child object
        /// "item_i" under parent for each id, and index i of the result equals itemnum.
        /// </summary>
        public static sc_item[] Catalogue(Transform parent)
        {
            sc_item[] list = new sc_item[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                sc_item it = Game.Obj("item_" + i, parent, 0, 0, 0).AddComponent<sc_item>();
                it.nome = names[i];
                it.tipo = tipos[i];
                it.prefab = hand[i];
                it.sprite = sprites[i];
                it.price = prices[i];
                // The resale value is half the price, using integer division, so the bazooka's
                // 1200 gives 600. Every current price is even, so nothing is truncated.
                it.sellprice = prices[i] / 2;
                it.itemnum = i;
                list[i] = it;
            }
            return list;
        }

        /// <summary>
        /// Registers the object as a prefab and records it in hand[id]. Callers then add their
        /// behaviour script to the returned object.
        /// </summary>
        static Transform Hand(int id)
        {
            GameObject go = Game.Obj(names[id]);
            go.AddComponent<Renderer>().material = new Material(names[id]);
            hand[id] = Game.Prefab(go);
            return hand[id];
        }

        /// <summary>
        /// Most fields are derived from the arguments. addspread equals spread, pushforce is
        /// damage/4, V_rec is recoil/5 and H_rec is recoil/10, so the Fuzil (damage 18, recoil 15)
        /// gets pushforce 4.5, V_rec 3 and H_rec 1.5.
        /// </summary>
        static Transform Gun(int id, string anim, bool auto, int bullets, float dano, float rate, float spread, int maxammo, int reload, int crate, Transform bullet, float recoil, float noise)
        {
            Transform t = Hand(id);
            sc_gunscript g = t.gameObject.AddComponent<sc_gunscript>();
            t.gameObject.AddComponent<AudioSource>().clip = new AudioClip("tiro_" + names[id]);
            // Fixed attachment points on the gun: muzzle output 0.5 ahead, back position 0.3
            // behind, a shell ejection point, and the magazine mesh below.
            g.output = Game.Obj("output", t, 0, 0.05f, 0.5f).transform;
            g.output.localEulerAngles = new Vector3(0, -90, 0);
            g.backpos = Game.Obj("backpos", t, 0, 0.05f, -0.3f).transform;
            g.flyerpos = Game.Obj("flyerpos", t, 0.05f, 0.08f, 0.1f).transform;
            g.magmesh = Game.Shape("pente", t, 0, -0.1f, 0).transform;
            // The hide list holds the gun's own renderer, and only the Fuzil (id 2) turns hiding
            // on.
            g.meshtohide = new[] { t.GetComponent<Renderer>() };
            g.hidemesh = id == 2;
            g.timetohide = 0.2f;
            g.scope = Game.Tex("mira_" + names[id], 512, 512);
            g.auto = auto;
            g.bullets = bullets;
            g.dano = dano;
            g.rate = rate;
            g.spread = spread;
            g.addspread = spread;
            g.maxammo = maxammo;
            g.reloadamount = reload;
            g.receiverammo = crate;
            // The rocket launcher uses force 40 and every other gun uses 200.
            g.force = bullet == Match.rocket ? 40 : 200;
            g.pushforce = dano / 4;
            g.noisemaker = noise;
            g.V_rec = recoil / 5;
            g.H_rec = recoil / 10;
            g.bulletprefab = bullet;
            g.muzleprefab = Match.muzzle;
            g.clipoutsound = Match.clipsound;
            g.clipinsound = Match.clipsound;
            g.flyngbullet_fab = Match.shell;
            // Each gun gets its own named magazine prefab, separate from the magmesh child that
            // stays on the gun.
            g.magprefab = Game.Prefab(Game.Obj("pente_" + names[id]));
            g.basher = id == 2;
            g.hidemagonoutammo = id == 0;
            // Clip names are built from the prefix, so "rifle" gives rifle_idle, rifle_aim and so
            // on. Match.Player registers these same names on the chest Animation.
            g.idleanim = anim + "_idle";
            g.aimanim = anim + "_aim";
            g.shotanim = anim + "_shot";
            g.shotanimspeed = 1;
            g.zoomshotanim = anim + "_zoomshot";
            g.zoomshotanimspeed = 1;
            g.reloadgrabanim = anim + "_grab";
            g.reloadputanim = anim + "_put";
            // This is the same "null" literal that Game.Clips treats as no clip.
            g.reloadanimEND = "null";
            // Every gun gets the same reload timing numbers. Only the animation names and the
            // values from the arguments differ between guns.
            g.releasemoment = 20;
            g.grabmoment = 40;
            g.grabtime = 60;
            g.putmoment = 30;
            g.reloadendtime = 40;
            g.puttime = 60;
            return t;
        }

        /// <summary>
        /// Each melee weapon has exactly one attack, so the arrays have length one. Match.Player
        /// reads atkanim[0] for the chest clips.
        /// </summary>
        static void Melee(int id, bool blunt, int dmg, int endtime, float range)
        {
            sc_meelegun m = Hand(id).gameObject.AddComponent<sc_meelegun>();
            m.blunt = blunt;
            m.dmg = dmg;
            m.range = range;
            m.holdanim = "melee_hold";
            m.atkanim = new[] { "melee_atk" };
            m.atkspeed = new[] { 1f };
            m.endtime = new[] { endtime };
            m.hittime = new[] { 0.5f };
        }

        /// <summary>
        /// Among the current items, only the Bandagem sets stopbleeding and only the Radio sets
        /// callsuply. The Radio has life 0.
        /// </summary>
        static void Consumable(int id, float life, bool stopbleeding, bool callsuply)
        {
            sc_consumable c = Hand(id).gameObject.AddComponent<sc_consumable>();
            c.life = life;
            c.stopbleeding = stopbleeding;
            c.callsuply = callsuply;
            c.holdanim = "consume_hold";
            c.consumeanim = "consume";
        }

        /// <summary>
        /// Returns the script so the caller can set isgrenade or add a Light. Every throwable uses
        /// a throw force of 800.
        /// </summary>
        static sc_throwable Throwable(int id, Transform projectile, bool cinturavel, bool islight, int decayend)
        {
            sc_throwable t = Hand(id).gameObject.AddComponent<sc_throwable>();
            t.throw_prefab = projectile;
            t.throw_force = 800;
            t.cinturavel = cinturavel;
            t.islight = islight;
            t.decayend = decayend;
            return t;
        }

        /// <summary>
        /// The ghost's trigger box copies the construction's collider, raised by 0.05 and 0.1
        /// shorter. The mine collider (center y 0.1, height 0.2) gives a ghost with center y 0.15
        /// and height 0.1. The wire's root has no BoxCollider, so the collider of its first child,
        /// farpas, is used.
        /// </summary>
        static void Fortification(int id, int fabid)
        {
            sc_fortification f = Hand(id).gameObject.AddComponent<sc_fortification>();
            f.fabid = fabid;
            f.hold_anim = "build_hold";
            f.fort_fab = Match.constructions[fabid];
            // Only the barricade (fabid 0) uses 1. The other constructions use 0.05.
            f.upintheair = fabid == 0 ? 1 : 0.05f;
            GameObject ghost = Game.Obj("fantasma_" + names[id]);
            // Layer 2 is also used for the map doors.
            ghost.layer = 2;
            BoxCollider fort = f.fort_fab.GetComponent<BoxCollider>() ?? f.fort_fab.GetChild(0).GetComponent<BoxCollider>();
            BoxCollider box = ghost.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.center = fort.transform.localPosition + fort.center + Vector3.up * 0.05f;
            box.size = fort.size - Vector3.up * 0.1f;
            // The kinematic Rigidbody gives the trigger a body that physics does not move.
            ghost.AddComponent<Rigidbody>().isKinematic = true;
            sc_canplace cp = ghost.AddComponent<sc_canplace>();
            cp.rends = new[] { ghost.AddComponent<Renderer>() };
            // The two materials are passed in this order, pode then naopode.
            cp.mats = new[] { new Material("pode"), new Material("naopode") };
            f.ghost_fab = Game.Prefab(ghost);
        }

        /// <summary>
        /// Every ground prefab gets the grounditem tag, layer 15, a 0.6 by 0.3 by 0.6 box, a
        /// Rigidbody and network position sync, with sending disabled on the prefab.
        /// </summary>
        static Transform Ground(string name, int id, sc_gunscript gun)
        {
            GameObject go = Game.Obj(name);
            go.tag = "grounditem";
            go.layer = 15;
            go.AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.3f, 0.6f);
            go.AddComponent<Rigidbody>();
            go.AddComponent<Renderer>().material = new Material(name);
            go.AddComponent<NetworkView>();
            go.AddComponent<sc_updateposition>();
            go.AddComponent<sc_sendpositionupdate>().enabled = false;
            sc_canbetaken c = go.AddComponent<sc_canbetaken>();
            c.itemid = id;
            c.guiskin = Game.Skin("itemname");
            // A gun lying on the ground carries a gun script and a quantity, both set to that
            // gun's maxammo.
            if (gun != null) { go.AddComponent<sc_gunscript>().maxammo = gun.maxammo; c.quant = gun.maxammo; }
            // Ammo pick-ups are recognised by the "municao" name prefix that Prefabs gives them.
            // Their ammo is the gun's magazine size, so the pistol's is 12.
            if (name.StartsWith("municao"))
            {
                go.AddComponent<sc_ammo>().gunid = id;
                c.ammo = hand[id].GetComponent<sc_gunscript>().maxammo;
            }
            else if (tipos[id] >= 3) c.ammo = 1;
            return Game.Prefab(go);
        }
    }
}
