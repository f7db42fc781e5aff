// The start of Zumbiblocks (not part of the game): level 1 (the map) and the prefabs a match instantiates: player, dead body,
// zombie, ragdoll, projectiles, effects, constructions, supply, the player slot and the match objects. Blank placeholders stand in for art.
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Holds the prefabs a match instantiates. They are filled by Prefabs and Actors during
    /// Game.Setup, and Map builds level 1 from them when that level loads.
    /// </summary>
    public static class Match
    {
        /// <summary>
        /// Set in Prefabs.
        /// </summary>
        public static Transform particle, spark, blood, muzzle, clipsound, shell, bullet, rocket, grenade, flare, sound, debris;
        /// <summary>
        /// Indexed by fabid 0 to 3. The same array is shared with Items.Fortification and the match
        /// controller's contructions.
        /// </summary>
        public static Transform[] constructions = new Transform[4];
        /// <summary>
        /// Set in Actors through Player, DeadBody and Zombie.
        /// </summary>
        public static Transform player, deadbody, zombie, ragdoll, headblow, terra, supply, bag, ammobox, spawner, matchdata, matchcontroller;

        /// <summary>
        /// Clip names registered on the player's legs Animation.
        /// </summary>
        static readonly string[] legclips = { "fall", "standing", "crouch_idle", "walk", "crouch_forward", "walkback", "crouch_back", "walkleft",
            "crouch_left", "crouch_right", "sprint", "jump", "move_ladder", "hold_ladder", "climb_from_ladder", "cprleg" };
        /// <summary>
        /// Base chest clips. Player then adds every item's animation names to the same Animation.
        /// </summary>
        static readonly string[] chestclips = { "nogunidle", "sprint", "changeitem", "interact", "push", "gunbash", "handsback", "throwhold",
            "throw_lance", "cprhand", "hold_ladder", "move_ladder", "climb_from_ladder" };

        /// <summary>
        /// Every networked prefab starts from this: a root object at the origin carrying a
        /// NetworkView.
        /// </summary>
        static GameObject Net(string name)
        {
            GameObject go = Game.Obj(name);
            go.AddComponent<NetworkView>();
            return go;
        }

        /// <summary>
        /// Builds a short-lived networked particle prefab that sc_timedkillme times out after
        /// lifetime. The muzzle flash gets 0.05, and most other effects get 1 or 2.
        /// </summary>
        static Transform Effect(string name, float lifetime)
        {
            GameObject go = Net(name);
            go.AddComponent<sc_timedkillme>().lifetime = lifetime;
            go.AddComponent<sc_killmebuffered>();
            go.AddComponent<ParticleSystem>();
            return Game.Prefab(go);
        }

        /// <summary>
        /// The same sync pair Items.Ground uses: sc_updateposition plus an sc_sendpositionupdate
        /// that starts disabled on the prefab.
        /// </summary>
        static void Moving(GameObject go)
        {
            go.AddComponent<sc_sendpositionupdate>().enabled = false;
            go.AddComponent<sc_updateposition>();
        }

        /// <summary>
        /// Builds n materials named with an index, so Mats("pele", 3) gives pele0, pele1 and pele2.
        /// </summary>
        static Material[] Mats(string name, int n)
        {
            Material[] m = new Material[n];
            for (int i = 0; i < n; i++) m[i] = new Material(name + i);
            return m;
        }

        /// <summary>
        /// The effects are built first because the bullet, rocket, grenade, mine, trap and wire
        /// take particle, blood or sound. debris and sound must exist before the barricade's loot
        /// dropper.
        /// </summary>
        public static void Prefabs()
        {
            particle = Effect("particula", 1);
            spark = Effect("spark", 1);
            blood = Effect("sangue", 1);
            muzzle = Effect("muzzle", 0.05f);
            clipsound = Effect("clipsound", 1);
            // Guns use this one prefab for both the clip-out and clip-in sound.
            clipsound.gameObject.AddComponent<AudioSource>();
            sound = Effect("somefeito", 2);
            shell = Effect("capsula", 2);
            shell.gameObject.AddComponent<Rigidbody>();
            debris = Game.Prefab(Game.Obj("destrosso"));

            GameObject b = Net("bala");
            b.AddComponent<sc_shot>().std_particle = particle;
            b.AddComponent<sc_killmebuffered>();
            bullet = Game.Prefab(b);

            // The smoke child trails 0.5 behind on x and has its own NetworkView and a 5-unit
            // timed kill, separate from the missile's components.
            GameObject r = Net("missil");
            SC_MISSILE m = r.AddComponent<SC_MISSILE>();
            m.std_particle = particle;
            m.blood_particle = blood;
            GameObject smoke = Game.Obj("fumaca", r.transform, -0.5f, 0, 0);
            smoke.AddComponent<ParticleSystem>();
            smoke.AddComponent<NetworkView>();
            smoke.AddComponent<sc_timedkillme>().lifetime = 5;
            smoke.AddComponent<sc_killmebuffered>();
            m.smokeparticles = new[] { smoke.transform };
            // The rocket, grenade and mine all carry sc_explosao with the blood effect.
            r.AddComponent<sc_explosao>().blood_particle = blood;
            r.AddComponent<sc_killmebuffered>();
            rocket = Game.Prefab(r);

            GameObject g = Net("granada");
            g.AddComponent<Rigidbody>();
            g.AddComponent<SphereCollider>().radius = 0.1f;
            sc_granada sg = g.AddComponent<sc_granada>();
            sg.std_particle = particle;
            sg.blood_particle = blood;
            // The mine below uses 200 damage.
            sg.dano = 150;
            g.AddComponent<sc_explosao>().blood_particle = blood;
            g.AddComponent<sc_killmebuffered>();
            Moving(g);
            grenade = Game.Prefab(g);

            GameObject f = Net("sinalizador");
            f.AddComponent<Rigidbody>();
            f.AddComponent<SphereCollider>().radius = 0.1f;
            // Range 15 and lifetime 60 match the flare hand item's light range and decayend in
            // Items.
            f.AddComponent<Light>().range = 15;
            f.AddComponent<sc_timedkillme>().lifetime = 60;
            f.AddComponent<sc_killmebuffered>();
            Moving(f);
            flare = Game.Prefab(f);

            // The barricade uses layer 8, the same layer as the map floor and walls. It is
            // constructions[0], which Items uses for id 12 with upintheair 1.
            GameObject bar = Net("barricada");
            bar.layer = 8;
            bar.AddComponent<BoxCollider>().size = new Vector3(2, 2, 0.3f);
            bar.AddComponent<sc_haveowner>();
            bar.AddComponent<sc_punchme>();
            bar.AddComponent<sc_life>().quantia = 300;
            // The barricade is its own damage owner, so hits reach its 300 life. The loot dropper
            // uses debris and sound.
            bar.AddComponent<sc_dmgtaker>().owner = bar.transform;
            bar.AddComponent<sc_killmebuffered>();
            sc_lootdroper bd = bar.AddComponent<sc_lootdroper>();
            bd.destrosso = debris;
            bd.soundef = sound;
            constructions[0] = Game.Prefab(bar);

            GameObject mine = Net("mina");
            BoxCollider mb = mine.AddComponent<BoxCollider>();
            mb.isTrigger = true;
            // A center at 0.1 with height 0.2 makes the trigger span from 0 to 0.2, so it sits on
            // the prefab's base. The trap below works the same way, spanning 0 to 0.15.
            mb.center = new Vector3(0, 0.1f, 0);
            mb.size = new Vector3(0.5f, 0.2f, 0.5f);
            mine.AddComponent<sc_haveowner>();
            sc_landmine lm = mine.AddComponent<sc_landmine>();
            lm.std_particle = particle;
            lm.dano = 200;
            mine.AddComponent<sc_explosao>().blood_particle = blood;
            mine.AddComponent<sc_killmebuffered>();
            constructions[1] = Game.Prefab(mine);

            GameObject trap = Net("armadilha");
            BoxCollider tb = trap.AddComponent<BoxCollider>();
            tb.isTrigger = true;
            tb.center = new Vector3(0, 0.075f, 0);
            tb.size = new Vector3(0.6f, 0.15f, 0.6f);
            trap.AddComponent<sc_haveowner>();
            trap.AddComponent<sc_beartrap>().bloodpart = blood;
            Game.Clips(trap, "chop");
            trap.AddComponent<sc_killmebuffered>();
            constructions[2] = Game.Prefab(trap);

            // The wire's root has no collider, and its trigger lives on the child farpas. That is
            // why Items.Fortification falls back to GetChild(0) for the ghost box.
            GameObject wire = Net("arame");
            wire.AddComponent<sc_haveowner>();
            wire.AddComponent<sc_killmebuffered>();
            // At y 0.5 with height 1 the trigger spans 0 to 1. It is 2 wide and 0.5 deep, on layer
            // 0.
            BoxCollider wt = Game.Box("farpas", wire.transform, 0, 0.5f, 0, 2, 1, 0.5f, 0);
            wt.isTrigger = true;
            sc_barbwire bw = wt.gameObject.AddComponent<sc_barbwire>();
            bw.bloodpart = blood;
            bw.soundef = sound;
            constructions[3] = Game.Prefab(wire);
        }

        /// <summary>
        /// Needs Items.Prefabs first because Player reads Items.hand and the bag and controller
        /// read Items.ground and ammo. Player must come before DeadBody, and zombie, terra, bag,
        /// supply and ammobox must exist before the prefabs that reference them.
        /// </summary>
        public static void Actors()
        {
            Player();
            DeadBody();
            Zombie();

            GameObject t = Net("terra");
            Game.Clips(t, "rise2");
            t.AddComponent<sc_terraanim>();
            t.AddComponent<sc_killmebuffered>();
            terra = Game.Prefab(t);

            GameObject bg = Net("bolsa");
            bg.layer = 23;
            bg.AddComponent<BoxCollider>().size = new Vector3(0.8f, 0.5f, 0.8f);
            Moving(bg);
            sc_thebag tb = bg.AddComponent<sc_thebag>();
            // myitensprob has one number for each entry of myitemsrand, in the same order:
            // Bandagem, Kit medico, then the ammo for Pistola, Espingarda and Fuzil.
            tb.myitemsrand = new[] { Items.ground[6], Items.ground[7], Items.ammo[0], Items.ammo[1], Items.ammo[2] };
            tb.myitensprob = new[] { 3, 2, 3, 2, 2 };
            bag = Game.Prefab(bg);

            GameObject su = Net("suprimento");
            Moving(su);
            // The supply drop carries the bag prefab, so bag is built first.
            sc_suplly ss = su.AddComponent<sc_suplly>();
            ss.fallspeed = 5;
            ss.height = 20;
            ss.bagprefab = bag;
            supply = Game.Prefab(su);

            GameObject ab = Net("caixademunicao");
            ab.layer = 22;
            // The crate shares the grounditem tag with Items' ground prefabs but uses its own
            // layer, 22.
            ab.tag = "grounditem";
            ab.AddComponent<BoxCollider>().size = new Vector3(0.8f, 0.5f, 0.5f);
            ab.AddComponent<Rigidbody>();
            Moving(ab);
            ab.AddComponent<sc_ammocrate>().guiskin = Game.Skin("itemname");
            ab.AddComponent<sc_killmebuffered>();
            ammobox = Game.Prefab(ab);

            GameObject sp = Net("spawner");
            // The spawner script starts disabled on the prefab.
            sp.AddComponent<sc_spawner>().enabled = false;
            spawner = Game.Prefab(sp);

            GameObject md = Net("matchdata");
            sc_matchdata d = md.AddComponent<sc_matchdata>();
            // Sixteen player slots, kept in parallel arrays indexed the same way, with eight
            // message lines and a colour number for each line.
            d.playernames = new string[16];
            d.playerpings = new int[16];
            d.playerkills = new int[16];
            d.playermoneys = new int[16];
            d.playeralive = new bool[16];
            d.themessage = new string[8];
            d.themessagecor = new int[8];
            // Six chat colours. The last one is orange, with RGB (1, 0.5, 0).
            d.chatcolors = new[] { Color.white, Color.gray, Color.red, Color.green, Color.yellow, new Color(1, 0.5f, 0, 1) };
            d.guiskin = Game.Skin("relogio");
            d.guiskin2 = Game.Skin("relogio2");
            d.chatskin = Game.Skin("chat");
            matchdata = Game.Prefab(md);

            GameObject mc = Net("matchcontroller");
            sc_matchcontroller c = mc.AddComponent<sc_matchcontroller>();
            // These sixteen slots match the sixteen player slots in matchdata.
            c.everybodyspawners = new GameObject[16];
            c.bannedip = new string[16];
            c.zumbifab = zombie;
            c.terra = terra;
            // itensprob has one number for each entry of itemsrand, in the same order: Pistola,
            // Taco, Bandagem and Granada on the ground, then the three gun ammo pick-ups.
            c.itemsrand = new[] { Items.ground[0], Items.ground[4], Items.ground[6], Items.ground[9], Items.ammo[0], Items.ammo[1], Items.ammo[2] };
            c.itensprob = new[] { 2, 2, 3, 1, 3, 2, 2 };
            c.probmin = 2;
            c.probmax = 3;
            c.backpackprobmin = 1;
            c.backpackprobmax = 4;
            c.ammoboxprefab = ammobox;
            c.supllyprefab = supply;
            // Both arrays are assigned by reference, so this controller and Items and Match share
            // the same instances.
            c.grounditens = Items.ground;
            c.contructions = constructions;
            matchcontroller = Game.Prefab(mc);
        }

        /// <summary>
        /// Player and DeadBody share this so they have the same skin, shirt and beard layout. The
        /// face is on the head, the hands sit 0.4 ahead of the root, and the beard anchor is 0.1
        /// below the head. The out arguments write straight into the component fields.
        /// </summary>
        static void Looks(GameObject root, out Transform[] skin, out Transform[] shirt, out Transform beardpos, Transform head)
        {
            skin = new[] { Game.Shape("rosto", head, 0, 0, 0).transform, Game.Shape("maos", root.transform, 0, 0, 0.4f).transform };
            shirt = new[] { Game.Shape("camisa", root.transform, 0, 0, 0).transform };
            beardpos = Game.Obj("barbapos", head, 0, -0.1f, 0).transform;
        }

        // a body the scripts move themselves, with their own gravity
        static void Body(GameObject go, float center)
        {
            // The capsule spans center plus or minus 0.9. For the player, center -0.26 puts its
            // bottom at -1.16, which is why Map places the player spawn at y 1.16 on a floor whose
            // top is y 0.
            CapsuleCollider cc = go.AddComponent<CapsuleCollider>();
            cc.center = new Vector3(0, center, 0);
            cc.height = 1.8f;
            cc.radius = 0.35f;
            Rigidbody rb = go.AddComponent<Rigidbody>();
            rb.isKinematic = true;
            rb.useGravity = false;
        }

        /// <summary>
        /// The prefab keeps sc_player disabled. Every hand prefab from Items must already exist for
        /// the chest clip loop.
        /// </summary>
        static void Player()
        {
            GameObject p = Net("player");
            p.tag = "Player";
            p.layer = 9;
            Body(p, -0.26f);
            p.AddComponent<sc_life>().quantia = 100;
            p.AddComponent<sc_findmyarea>();
            p.AddComponent<sc_killmebuffered>();
            p.AddComponent<sc_dmgtaker>().owner = p.transform;
            sc_onlinecontroller oc = p.AddComponent<sc_onlinecontroller>();
            oc.guiskin = Game.Skin("nome");
            sc_player pl = p.AddComponent<sc_player>();
            pl.enabled = false;

            pl.legs = Game.Obj("pernas", p.transform, 0, -0.6f, 0).transform;
            Game.Clips(pl.legs.gameObject, legclips);
            pl.chest = Game.Obj("peito", p.transform, 0, 0, 0).transform;
            Animation chestanim = Game.Clips(pl.chest.gameObject, chestclips);
            // Every item's animation names go onto the one chest Animation. Shared names such as
            // the rifle_* clips of ids 1 to 3, or melee_hold used by three items, are added only
            // once because of the duplicate check in Game.Clips.
            foreach (Transform h in Items.hand)
            {
                sc_gunscript g = h.GetComponent<sc_gunscript>();
                if (g != null) Game.Clips(pl.chest.gameObject, g.idleanim, g.aimanim, g.shotanim, g.zoomshotanim, g.reloadgrabanim, g.reloadputanim);
                sc_meelegun m = h.GetComponent<sc_meelegun>();
                if (m != null) Game.Clips(pl.chest.gameObject, m.holdanim, m.atkanim[0]);
                sc_consumable c = h.GetComponent<sc_consumable>();
                if (c != null) Game.Clips(pl.chest.gameObject, c.holdanim, c.consumeanim);
                sc_fortification f = h.GetComponent<sc_fortification>();
                if (f != null) Game.Clips(pl.chest.gameObject, f.hold_anim);
            }
            // The spine is parented under the chest. The shoulder pivot, arm, back and head hang
            // from the spine, the hands from the arm, and the out and flash points sit 0.5 and 0.6
            // ahead of the hand.
            Transform spine = Game.Obj("coluna", pl.chest, 0, 0, 0).transform;
            pl.bendingbones = new[] { spine };
            pl.pivo = Game.Obj("ombro", spine, 0, 0.3f, 0).transform;
            Transform arm = Game.Obj("braco", spine, 0.15f, 0.3f, 0.1f).transform;
            pl.arms = new[] { arm };
            pl.handpos = Game.Obj("mao", arm, 0, -0.1f, 0.35f).transform;
            pl.lhandpos = Game.Obj("maoesquerda", arm, -0.2f, -0.1f, 0.3f).transform;
            pl.cintopos = Game.Obj("cinto", p.transform, 0.2f, -0.3f, 0).transform;
            pl.outpos = Game.Obj("saida", pl.handpos, 0, 0, 0.5f).transform;
            pl.backpos = Game.Obj("costas", spine, 0, 0.3f, 0).transform;
            pl.flash = Game.Obj("flash", pl.handpos, 0, 0, 0.6f).transform;
            pl.flash.gameObject.AddComponent<Light>().enabled = false;
            pl.head = Game.Obj("cabeca", spine, 0, 0.5f, 0).transform;
            // The head is turned -90 degrees about y. The camera anchor under it is then reset to
            // the identity world rotation, so it does not inherit that turn.
            pl.head.rotation = Quaternion.Euler(0, -90, 0);
            Transform eyes = Game.Obj("olhos", pl.head, 0.1f, 0, 0).transform;
            pl.campos = Game.Obj("campos", eyes, 0, 0, 0).transform;
            pl.campos.rotation = Quaternion.identity;
            // Limits the chest Animation to the spine, arm and head, leaving the legs to their own
            // Animation.
            chestanim.bones = new[] { spine, arm, pl.head };
            pl.handtohide = new[] { Game.Shape("maodireita", pl.handpos, 0, 0, 0) };
            pl.luminassao = Game.Obj("luz", p.transform, 0, 0.5f, 0).transform;
            pl.luminassao.gameObject.AddComponent<Light>();
            pl.bleedpart = Game.Obj("sangramento", p.transform, 0, 0, 0).transform;
            // Emission starts at 0, so the prefab does not bleed.
            pl.bleedpart.gameObject.AddComponent<ParticleSystem>().emissionRate = 0;
            pl.soundsources = new AudioSource[3];
            for (int i = 0; i < 3; i++) pl.soundsources[i] = Game.Obj("som" + i, p.transform, 0, 0, 0).AddComponent<AudioSource>();
            pl.sounds = new AudioClip[8];
            for (int i = 0; i < 8; i++) pl.sounds[i] = new AudioClip("somplayer" + i);
            // Left null here because the dead body prefab references this player. DeadBody fills
            // it in once both prefabs exist.
            pl.deadbody = null;
            pl.std_particle = particle;

            pl.whitecube = Game.Tex("whitecube", 8, 8);
            pl.bloodspill = new[] { Game.Tex("sangue0", 16, 16), Game.Tex("sangue1", 16, 16), Game.Tex("sangue2", 16, 16) };
            pl.crouch_stand_icons = new[] { Game.Tex("empe"), Game.Tex("agachado") };
            pl.detection_icons = new[] { Game.Tex("ouvido"), Game.Tex("olho") };
            pl.crosshair = Game.Tex("crosshair", 16, 16);
            pl.pointcrosshair = Game.Tex("pointcrosshair", 8, 8);
            pl.hitmarker = Game.Tex("hitmarker", 16, 16);
            pl.interactsign = new[] { Game.Tex("pegar"), Game.Tex("reviver"), Game.Tex("caixa"), Game.Tex("bolsa"), Game.Tex("escada") };
            pl.guiskin = Game.Skin("hud");
            pl.guiskin2 = Game.Skin("hud2");
            pl.guiskin_WB = Game.Skin("hud_WB");
            pl.guiskinammoL = Game.Skin("municaoL");
            pl.guiskinammoR = Game.Skin("municaoR");
            pl.whitebarskin = Game.Skin("barra");

            pl.skincolors = Mats("pele", 3);
            pl.camisacolors = Mats("camisa", 4);
            pl.haircolors = Mats("cabelo", 3);
            // Two beard prefabs. Each one's sc_reference points at its own pelos renderer child.
            pl.beardprefabs = new Transform[2];
            for (int i = 0; i < 2; i++)
            {
                GameObject beard = Game.Obj("barba" + i);
                beard.AddComponent<sc_reference>().refer = Game.Shape("pelos", beard.transform, 0, 0, 0).gameObject;
                pl.beardprefabs[i] = Game.Prefab(beard);
            }
            Looks(p, out pl.skinpos, out pl.camisapos, out pl.beardpos, pl.head);
            player = Game.Prefab(p);
        }

        /// <summary>
        /// Must run after Player: it stores the player prefab in playerprefab and playerfab, then
        /// links itself back into the player.
        /// </summary>
        static void DeadBody()
        {
            GameObject d = Net("corpo");
            // All movement and rotation are frozen, so the corpse stays where it is spawned.
            d.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            d.AddComponent<sc_onlinedeadplayer>().guiskin = Game.Skin("nome");
            d.AddComponent<sc_killmebuffered>();
            sc_deadplayer dp = d.AddComponent<sc_deadplayer>();
            dp.head = Game.Obj("cabeca", d.transform, 0, -0.85f, 0.8f).transform;
            dp.headmesh = Game.Shape("cabecamesh", dp.head, 0, 0, 0).transform;
            dp.luzi = Game.Obj("luz", d.transform, 0, 1, 0).transform;
            dp.luzi.gameObject.AddComponent<Light>().enabled = false;
            Looks(d, out dp.skinpos, out dp.camisapos, out dp.beardpos, dp.head);
            dp.playerprefab = player;
            dp.playerfab = player;
            dp.guiskin = Game.Skin("morte");
            // Ten inventory slots, kept in parallel arrays for item, ammo and quantity.
            dp.invent = new int[10];
            dp.ammo = new int[10];
            dp.quant = new int[10];
            // A flat 0.6 by 0.3 by 1.8 torso box on layer 20. Its sc_deadbodyparts points back to
            // the corpse root.
            BoxCollider part = Game.Box("torso", d.transform, 0, -1, 0, 0.6f, 0.3f, 1.8f, 20);
            part.gameObject.AddComponent<sc_deadbodyparts>().owner = d.transform;
            deadbody = Game.Prefab(d);
            // This closes the cycle between the two prefabs: the player gets its dead body only
            // after the dead body has taken the player.
            player.GetComponent<sc_player>().deadbody = deadbody;
        }

        /// <summary>
        /// The ragdoll and head-blow effect are built first because the zombie stores both. The
        /// zombie also reuses the ragdoll's skin and shirt material arrays.
        /// </summary>
        static void Zombie()
        {
            GameObject rd = Game.Obj("ragdoll");
            rd.tag = "bode";
            rd.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            sc_ragdoll sr = rd.AddComponent<sc_ragdoll>();
            sr.parts = new[] { Game.Obj("rd_corpo", rd.transform, 0, 0, 0).transform, Game.Obj("rd_cabeca", rd.transform, 0, 0.7f, 0).transform };
            sr.parts[0].gameObject.AddComponent<BoxCollider>().size = new Vector3(0.6f, 1.5f, 0.4f);
            sr.headpos = sr.parts[1];
            sr.headmesh = new[] { Game.Shape("rd_cabecamesh", sr.parts[1], 0, 0, 0).transform };
            // Emission starts at 0, so the ragdoll does not bleed until something raises it.
            sr.bloodfont = Game.Obj("rd_sangue", sr.parts[1], 0, 0, 0).AddComponent<ParticleSystem>();
            sr.bloodfont.emissionRate = 0;
            sr.peles = new[] { sr.headmesh[0] };
            sr.camisas = new[] { Game.Shape("rd_camisa", sr.parts[0], 0, 0, 0).transform };
            sr.skincolor = Mats("zpele", 3);
            sr.camisacolor = Mats("zcamisa", 3);
            ragdoll = Game.Prefab(rd);
            headblow = Effect("cabecaexplodida", 2);

            GameObject z = Net("zumbi");
            z.tag = "zumbi";
            z.layer = 11;
            Body(z, -0.2f);
            z.AddComponent<sc_life>().quantia = 60;
            // Both path arrays have four slots.
            AAA_PATHFINDING pf = z.AddComponent<AAA_PATHFINDING>();
            pf.menorcaminho = new Transform[4];
            pf.caminhoatual = new Transform[4];
            z.AddComponent<sc_zumbionlinecontroller>();
            z.AddComponent<sc_killmebuffered>();
            sc_zumbi zb = z.AddComponent<sc_zumbi>();
            // The zombie script starts disabled on the prefab.
            zb.enabled = false;
            zb.aaa_pf_component = pf;
            zb.walkspeed = 2;
            zb.animador = Game.Obj("animador", z.transform, 0, -1.1f, 0).transform;
            Game.Clips(zb.animador.gameObject, "idle", "look", "walkslow", "walkfast", "atackstrong", "fall", "born", "stepback");
            zb.eyepos = Game.Obj("olhos", z.transform, 0, 0.5f, 0.2f).transform;
            zb.armpos = Game.Obj("braco", z.transform, 0, 0.2f, 0.2f).transform;
            zb.ragdoll = ragdoll;
            zb.headblowpart = headblow;
            // The hit boxes are on layer 10 while the zombie root is on layer 11. Both boxes
            // report to the root, and the head is marked with partid 1.
            Transform body = Game.Box("z_corpo", z.transform, 0, -0.3f, 0, 0.6f, 1.5f, 0.4f, 10).transform;
            body.gameObject.AddComponent<sc_dmgtaker>().owner = z.transform;
            Transform head = Game.Box("z_cabeca", z.transform, 0, 0.6f, 0, 0.3f, 0.3f, 0.3f, 10).transform;
            sc_dmgtaker hd = head.gameObject.AddComponent<sc_dmgtaker>();
            hd.owner = z.transform;
            hd.partid = 1;
            zb.parts = new[] { body, head };
            zb.peles = new[] { Game.Shape("z_rosto", head, 0, 0, 0).transform };
            zb.camisas = new[] { Game.Shape("z_camisa", body, 0, 0, 0).transform };
            // These are the same array instances as the ragdoll's, not copies.
            zb.skincolor = sr.skincolor;
            zb.camisacolor = sr.camisacolor;
            zb.backpackobject = Game.Shape("mochila", body, 0, 0.2f, -0.3f).transform;
            zb.soundsources = new[] { Game.Obj("z_som", z.transform, 0, 0, 0).AddComponent<AudioSource>() };
            zb.sounds = new[] { new AudioClip("mordida"), new AudioClip("madeira") };
            zombie = Game.Prefab(z);
        }

        /// <summary>
        /// Places a tagged, scaled marker whose tag equals its name. sc_hidemeshonstart is added
        /// next to its renderer.
        /// </summary>
        static GameObject Volume(string tag, float x, float y, float z, float sx, float sz)
        {
            GameObject v = Game.Obj(tag, null, x, y, z);
            v.tag = tag;
            v.transform.localScale = new Vector3(sx, 1, sz);
            v.AddComponent<Renderer>();
            v.AddComponent<sc_hidemeshonstart>();
            return v;
        }

        /// <summary>
        /// A flat 0.2-tall trigger on layer 25 that carries the AI_area.
        /// </summary>
        static AI_area Area(string name, float x, float y, float z, float sx, float sz)
        {
            BoxCollider a = Game.Box(name, null, x, y, z, sx, 0.2f, sz, 25);
            a.isTrigger = true;
            return a.gameObject.AddComponent<AI_area>();
        }

        /// <summary>
        /// A width by 0.2 by width trigger at y -0.1 on layer 2. It names the area it leads to and
        /// the (dx, dz) direction to walk through.
        /// </summary>
        static Transform Door(string name, float x, float z, float width, GameObject destino, float dx, float dz)
        {
            GameObject d = Game.Obj(name, null, x, -0.1f, z);
            d.layer = 2;
            d.transform.localScale = new Vector3(width, 0.2f, width);
            d.AddComponent<BoxCollider>().isTrigger = true;
            AI_porta p = d.AddComponent<AI_porta>();
            p.destino = destino;
            p.direction = new Vector2(dx, dz);
            return d.transform;
        }

        /// <summary>
        /// Runs when level 1 loads. An object named gamecontroler must already carry
        /// sc_gamecontrol, because its sky material is read for the day cycle.
        /// </summary>
        public static void Map()
        {
            sc_gamecontrol gc = GameObject.Find("gamecontroler").GetComponent<sc_gamecontrol>();
            // The floor is 120 by 120 with its top at y 0. The walls sit at plus and minus 60,
            // spanning y -1 to 4.
            Game.Box("chao", null, 0, -0.5f, 0, 120, 1, 120, 8);
            Game.Box("muro_n", null, 0, 1.5f, 60, 120, 5, 1, 8);
            Game.Box("muro_s", null, 0, 1.5f, -60, 120, 5, 1, 8);
            Game.Box("muro_l", null, 60, 1.5f, 0, 1, 5, 120, 8);
            Game.Box("muro_o", null, -60, 1.5f, 0, 1, 5, 120, 8);
            // The house spans x 20 to 40 and z 0 to 20. The front and back walls are each split
            // into pieces covering x 20 to 28 and 32 to 40, leaving 4-wide gaps at x 30 that match
            // the doors' width and position.
            Game.Box("casa_parede1", null, 20, 1.5f, 10, 0.5f, 5, 20, 8);
            Game.Box("casa_parede2a", null, 24, 1.5f, 20, 8, 5, 0.5f, 8);
            Game.Box("casa_parede2b", null, 36, 1.5f, 20, 8, 5, 0.5f, 8);
            Game.Box("casa_parede3", null, 40, 1.5f, 10, 0.5f, 5, 20, 8);
            Game.Box("casa_parede4a", null, 24, 1.5f, 0, 8, 5, 0.5f, 8);
            Game.Box("casa_parede4b", null, 36, 1.5f, 0, 8, 5, 0.5f, 8);

            // The outside area covers the whole map. The house area is 19.5 square inside the
            // walls and sits slightly higher, at -0.05 against -0.1.
            AI_area fora = Area("area_fora", 0, -0.1f, 0, 120, 120);
            AI_area casa = Area("area_casa", 30, -0.05f, 10, 19.5f, 19.5f);
            // The outside doors sit just beyond the walls, at z -1 and 21, and point inward. The
            // house doors sit just inside, at z 1 and 19, and point outward, each leading to the
            // other area.
            fora.porta = new[] { Door("porta_entrada", 30, -1, 4, casa.gameObject, 0, 1), Door("porta_fundos", 30, 21, 4, casa.gameObject, 0, -1) };
            casa.porta = new[] { Door("porta_saida", 30, 1, 4, fora.gameObject, 0, -1), Door("porta_saida_fundos", 30, 19, 4, fora.gameObject, 0, 1) };

            GameObject sc = Game.Obj("scenecontrol");
            sc_scenecontroller scn = sc.AddComponent<sc_scenecontroller>();
            scn.observator = Game.Obj("observador", sc.transform, 0, 30, -30).transform;
            // The spawn height 1.16 puts the bottom of the player capsule exactly on the floor.
            scn.playerspawn = Game.Obj("nascimento", sc.transform, 0, 1.16f, 0).transform;

            Volume("zombiespawn", -40, 0, 40, 10, 10);
            Volume("zombiespawn", 40, 0, -40, 10, 10);
            Volume("zombiespawn", -40, 0, -40, 10, 10);
            Volume("itemspawn", 10, 0, -10, 8, 8);
            Volume("itemspawn", 30, 0, 10, 8, 8);
            Volume("bagspawn", -10, 0, 10, 1, 1);

            GameObject ciclo = Net("ciclo");
            sc_timecontrol tc = ciclo.AddComponent<sc_timecontrol>();
            // sol45 is the light the time control drives. sol1 is a separate root light that
            // sc_timecontrol does not reference.
            tc.sol45 = Game.Obj("sol45", ciclo.transform, 0, 50, 0).AddComponent<Light>();
            tc.skymaterial = gc.skymaterial;
            Game.Obj("sol1", null, 0, 50, 0).AddComponent<Light>();

            // The ladder trigger on layer 27 spans y 0 to 6.5 at z 20. It reaches above the
            // platform, whose top is at 5.5 and which runs from z 20 to 26.
            Game.Box("escada", null, 10, 3.25f, 20, 1, 6.5f, 0.2f, 27).isTrigger = true;
            Game.Box("plataforma", null, 10, 5.25f, 23, 3, 0.5f, 6, 8);

            GameObject caixa = Net("caixote");
            // The crate is a scene object, not a prefab, so it is given a world position directly.
            // It sits on the floor because its default box is centred 0.5 up.
            caixa.transform.position = new Vector3(-5, 0.5f, 5);
            caixa.layer = 21;
            caixa.AddComponent<BoxCollider>();
            caixa.AddComponent<sc_life>().quantia = 50;
            caixa.AddComponent<sc_dmgtaker>().owner = caixa.transform;
            caixa.AddComponent<sc_killmebuffered>();
            sc_lootdroper ld = caixa.AddComponent<sc_lootdroper>();
            ld.lootid = 7;
            ld.lootquant = 0;
            ld.destrosso = debris;
            ld.soundef = sound;
        }
    }
}
