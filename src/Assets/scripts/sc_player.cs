/*
 * Draws a networked player's HUD, answers the RPCs that peers send to this player, and builds the
 * item models it holds in hand and on the belt. The fields hold the player's body references,
 * inventory arrays, movement, camera, noise, health and network settings. OnGUI reads these fields
 * every frame and also fades some of them (blood splat alpha, message alpha) as it draws. An item
 * change runs through generatehanditem, which calls changeitem locally, picks an arm animation
 * through animateinoptions, and sends changeitem and fadearmanim to the other peers. Inventory,
 * ammo and bleed RPCs only act when networkView.isMine, while appearance and animation RPCs act on
 * every peer.
 */
using System;
using UnityEngine;

public partial class sc_player : MonoBehaviour {

    //refs
    public Transform cam;
    /// <summary>
    /// Its sc_gamecontrol supplies itemlist, language, languageset, gamestate, matchcontroller and
    /// backsprite. changeitem and changecintoitem reassign it with
    /// GameObject.Find("gamecontroler").
    /// </summary>
    public Transform gamecontrol;
    /// <summary>
    /// OnGUI draws the crosshair, interaction sign, revive bar, message and match prompts only
    /// while this spawner's sc_spawner.state is 1.
    /// </summary>
    public Transform myspawner;
    /// <summary>
    /// Assigned in Start through FindObjectOfType, so any value set in the inspector is replaced.
    /// </summary>
    public sc_timecontrol timecontroler;
    public GameObject solaris;
    /// <summary>
    /// Its Animation component plays the leg clips sent through playleganim and fadeleganim.
    /// </summary>
    public Transform legs;
    /// <summary>
    /// Its Animation component plays the arm clips: nogunidle and the hold or idle clips chosen by
    /// animateinoptions.
    /// </summary>
    public Transform chest;
    public Transform head;
    public Transform[] arms;
    public Transform pivo;
    public Transform[] bendingbones;
    /// <summary>
    /// Parent of the spawned handitem, which is placed at zero local position and rotation so it
    /// follows this bone.
    /// </summary>
    public Transform handpos;
    /// <summary>
    /// Parent of the spawned cintoitem, placed the same way as the hand item.
    /// </summary>
    public Transform cintopos;
    public Transform lhandpos;
    public Transform outpos;
    public Transform backpos;
    public Renderer[] handtohide;
    /// <summary>
    /// activelight enables this transform's light and sets flashconter to 100.
    /// </summary>
    public Transform flash;
    public Transform luminassao;
    public Transform deadbody;
    public Transform std_particle;
    public Transform campos;
    /// <summary>
    /// setbleeding switches this particle system's emission rate between 20 and 0.
    /// </summary>
    public Transform bleedpart;
    /// <summary>
    /// sync_aparence gives every renderer in this array skincolors[myskin].
    /// </summary>
    public Transform[] skinpos;
    /// <summary>
    /// sync_aparence gives every renderer in this array camisacolors[shirtcolor].
    /// </summary>
    public Transform[] camisapos;
    /// <summary>
    /// Spawn point and parent for the beard prefab created in sync_aparence.
    /// </summary>
    public Transform beardpos;
    public Transform beard;
    /// <summary>
    /// playasound assigns sounds[RPCsound] to one of these sources and plays it, so both indexes
    /// must be in range.
    /// </summary>
    public AudioSource[] soundsources;
    public AudioClip[] sounds;
    //gui
    public GUISkin guiskin;
    public GUISkin guiskin2;
    public GUISkin guiskin_WB;
    public GUISkin guiskinammoL;
    public GUISkin guiskinammoR;
    public GUISkin whitebarskin;
    /// <summary>
    /// Stretched over the whole screen and tinted red while bleeding is above zero.
    /// </summary>
    public Texture whitecube;
    public Texture crosshair;
    public Texture pointcrosshair;
    /// <summary>
    /// Drawn red over the crosshair, with hitM_conter as its alpha.
    /// </summary>
    public Texture hitmarker;
    /// <summary>
    /// Splat textures. Each is drawn at eight times its own size, centred on its bloodpos.
    /// </summary>
    public Texture[] bloodspill;
    public Texture[] crouch_stand_icons;
    public Texture[] detection_icons;
    public Texture[] interactsign;
    /// <summary>
    /// bloodalpha, bloodpos and bloodtype are parallel arrays. Only the first `bloods` entries are
    /// live splats, so at most 10 show at once.
    /// </summary>
    public float[] bloodalpha = new float[10];
    public Vector2[] bloodpos = new Vector2[10];
    public int[] bloodtype = new int[10];
    /// <summary>
    /// Number of live splats, kept between 0 and bloodalpha.Length by spillblood and by the removal
    /// in OnGUI.
    /// </summary>
    public int bloods;
    //aparencia
    public Material[] skincolors;
    public Material[] camisacolors;
    public Material[] haircolors;
    public Transform[] beardprefabs;
    /// <summary>
    /// Index into beardprefabs, where -1 means no beard. Start passes -1 to sync_aparence, so no
    /// beard is built locally at start-up.
    /// </summary>
    public int beardnum = -1;
    public int beardcolor;
    public int shirtcolor;
    public int myskin;
    /// <summary>
    /// Set true at the end of every sync_aparence call.
    /// </summary>
    public bool ap_synced;
    //quem sou
    public int myid;
    public string playername;
    public int lifes = 3;
    public bool controled;
    public bool autoaim;
    public bool autoreload;
    public float mouse_sense = 1;
    //inventario
    public int[] item = new int[10];
    public int[] quant = new int[10];
    public int[] ammo = new int[10];
    /// <summary>
    /// Slot shown in hand. itemtoselect is only highlighted in the slot column, and itemtoload is
    /// the slot that receiveammocrate fills; a negative value makes that RPC do nothing.
    /// </summary>
    public int itemselected;
    public int itemtoselect;
    public int itemtoload;
    /// <summary>
    /// Current instance of itemlist[item[itemselected]].prefab under handpos. changeitem destroys
    /// and replaces it.
    /// </summary>
    public Transform handitem;
    public Transform cintoitem;
    /// <summary>
    /// Destroyed together with the player in OnDestroy.
    /// </summary>
    public Transform placer;
    public Transform lhandmag;
    //movimento
    public float walkspeed = 3.5f;
    public float walkbackmulti = 0.6f;
    public float walkmulti = 1;
    public float sprintspeed = 6;
    public float sprintdecay = 20;
    public float sprintregen = 10;
    /// <summary>
    /// While sprintbar is below this value, the sprint bar is drawn at alpha 0.2.
    /// </summary>
    public float mintosrpint = 20;
    public float sprintbar = 100;
    public float jumpspeed = 5;
    public float jumpmovement = 1;
    public float grav = 12;
    public float vy;
    public float startjump;
    public bool isgrounded;
    public bool crouching;
    public bool real_crouching;
    public float crouch_cont;
    public bool canspin = true;
    public bool canmoveinladder;
    public Vector3 movimento;
    /// <summary>
    /// A legstate of 1 makes asktheplayeranim send the "standing" leg clip.
    /// </summary>
    public int legstate = 1;
    /// <summary>
    /// OnGUI reads these values: 0, 6 and 12 allow the crosshair or interact sign, 10 shows the
    /// revive bar, and 15 shows the throw charge bar. In asktheplayeranim, 0 also triggers the arm
    /// animation resend.
    /// </summary>
    public int armstate;
    public int futurearmstate;
    public int armrottype;
    public float animationcont;
    public float waitingtime;
    public float stepconter;
    //camera
    public int def_fov = 60;
    public float eyey;
    public float start_eyey;
    public float camxmax = 0.05f;
    public float camymax = 0.05f;
    public float headang;
    public float headanglim = 80;
    public float bending;
    public bool aiming;
    public bool zooming;
    /// <summary>
    /// Together with a held item of tipo 0, draws that gun's scope texture full screen before
    /// anything else.
    /// </summary>
    public bool showscope;
    public float hideconter;
    //barulho e exposicao
    public float walknoise = 40;
    public float sprintnoise = 100;
    public float noisemultiplier = 1;
    public float barulho;
    public float lastbarulho;
    /// <summary>
    /// The noise bar fill is fakebarulho/120, capped at 1.
    /// </summary>
    public float fakebarulho;
    public float soundwarningcont;
    /// <summary>
    /// The exposure bar width uses the average of fake_exposi and exposiback.
    /// </summary>
    public float exposi = 1;
    public float exposiback = 1;
    public float fake_exposi;
    public GameObject[] zbs;
    //acoes
    public float userange = 3;
    public float pushrange = 2;
    public float pushspeed = 2;
    public float spreadcoef = 1;
    public float throw_charge;
    public float throw_charge_min = 0.3f;
    public float cinto_timer;
    public float cinto_timerend;
    public float place_conter;
    public bool reloadact1;
    public bool reloadact2;
    public bool reloadact3;
    public bool reloadact4;
    public bool reloadact5;
    public GameObject interact_obj;
    public int interacttype;
    public Transform revivetarget;
    /// <summary>
    /// Width in pixels of the revive progress fill, drawn over a 500-pixel background.
    /// </summary>
    public float rpcbar;
    public float rpcconter;
    //vida
    public float currentlife;
    /// <summary>
    /// Number of bleed stacks. Any value above zero tints the screen red. addbleed adds one stack
    /// per call.
    /// </summary>
    public float bleeding;
    public float bleedingconter;
    public float red_a;
    public float stuntef;
    public float stuntefcont;
    /// <summary>
    /// Alpha of the hitmarker. add_hitmarker sets it to 2.
    /// </summary>
    public float hitM_conter;
    public float flashconter;
    public string the_message;
    /// <summary>
    /// Alpha of the_message. OnGUI lowers it by 0.5 per second, so a message set to 1 fades out
    /// over about two seconds.
    /// </summary>
    public float message_a;
    public Color message_col;
    //rede
    public bool senddata = true;
    public float sendrate = 10;
    public float dataconter;

    /// <summary>
    /// Immediate-mode HUD, repainted every GUI event. Draw order sets layering: scope, bleed tint,
    /// blood splats, bars and ammo, crosshair, messages, then the slot column on top.
    /// </summary>
    public virtual void OnGUI()
    {
        var num = 0;
        var sprint = 0;
        num = 0;
        float num3 = 0;
        // The scope is drawn first so every later element stays visible over it.
        if (item[itemselected] >= 0 && ((sc_gamecontrol)gamecontrol.GetComponent(typeof (sc_gamecontrol))).itemlist[item[itemselected]].tipo == 0 && showscope)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), ((sc_gunscript)handitem.GetComponent(typeof (sc_gunscript))).scope, ScaleMode.ScaleAndCrop, true, 0f);
        }
        if (bleeding > 0)
        {
            GUI.color = Color.red;
            // The cosine swings between -0.2 and 0.2, and its absolute value becomes the alpha.
            // For example, red_a = 0.5 gives alpha 0 and red_a = 1 gives alpha 0.2, so the tint
            // pulses as red_a changes.
            num3 = Mathf.Cos(red_a*(float) Math.PI)*0.2f;
            if (num3 < 0)
            {
                Color cod3 = GUI.color;
                cod3.a = -num3;
                GUI.color = cod3;
            }
            else
            {
                Color cod3 = GUI.color;
                cod3.a = num3;
                GUI.color = cod3;
            }
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), whitecube, ScaleMode.StretchToFill, true, 0f);
        }
        GUI.color = Color.white;
        num = 0;
        // Each splat is centred on its point at eight times texture size. A 64x64 texture becomes
        // a 512x512 rectangle starting 256 pixels left of and above the point.
        while (num < bloods)
        {
            Color cod3 = GUI.color;
            cod3.a = bloodalpha[num];
            GUI.color = cod3;
            GUI.DrawTexture(
                new Rect(bloodpos[num].x - (bloodspill[bloodtype[num]].width*4),
                         bloodpos[num].y - (bloodspill[bloodtype[num]].height*4),
                         bloodspill[bloodtype[num]].width*8, bloodspill[bloodtype[num]].height*8),
                         bloodspill[bloodtype[num]], ScaleMode.StretchToFill, true);
            num++;
        }
        num = 0;
        // Splats lose 0.1 alpha per second, so one spawned at 0.4 lasts about four seconds. A
        // faded splat is overwritten by the last live one and the count drops, which keeps the
        // live entries packed at the front.
        while (num < bloods)
        {
            bloodalpha[num] = bloodalpha[num] - 0.1f*Time.deltaTime;
            if (!(bloodalpha[num] > 0))
            {
                bloodalpha[num] = 0;
                bloodalpha[num] = bloodalpha[bloods - 1];
                bloodpos[num] = bloodpos[bloods - 1];
                bloodtype[num] = bloodtype[bloods - 1];
                bloods--;
            }
            num++;
        }
        // The throw charge bar is centred horizontally and is throw_charge*90 pixels wide. A
        // charge of 0.5 gives a 45-pixel box starting 22.5 pixels left of centre.
        if (armstate == 15)
        {
            GUI.skin = guiskin_WB;
            Color cod3 = GUI.color;
            cod3.a = 0.4f;
            GUI.color = cod3;
            GUI.Box(
                new Rect((Screen.width/2) - ((throw_charge*90f)/2f), Screen.height - 45, throw_charge*90f, 9f),
                string.Empty);
        }
        Color cod31 = GUI.color;
        cod31.a = 1;
        GUI.color = cod31;
        // Icon 1 shows while crouching and icon 0 while standing. Its bottom edge sits 42 pixels
        // above the screen bottom.
        if (real_crouching)
        {
            GUI.DrawTexture(
                new Rect(5, Screen.height - 42 - crouch_stand_icons[1].height, crouch_stand_icons[1].width,
                         crouch_stand_icons[1].height), crouch_stand_icons[1], ScaleMode.StretchToFill, true);
        }
        else
        {
            GUI.DrawTexture(
                new Rect(5, Screen.height - 42 - crouch_stand_icons[0].height, crouch_stand_icons[0].width,
                         crouch_stand_icons[0].height), crouch_stand_icons[0], ScaleMode.StretchToFill, true);
        }
        GUI.DrawTexture(
            new Rect(55, Screen.height - 65 - detection_icons[0].height, detection_icons[0].width,
                     detection_icons[0].height), detection_icons[0], ScaleMode.StretchToFill, true);
        GUI.DrawTexture(
            new Rect(55, Screen.height - 45 - detection_icons[1].height, detection_icons[1].width,
                     detection_icons[1].height), detection_icons[1], ScaleMode.StretchToFill, true);
        GUI.skin = whitebarskin;
        // Noise bar: for fakebarulho = 60, num3 = 0.5 and the box is 10 + 37.5 = 47.5 pixels wide.
        // Values of 120 or more fill it to 85.
        num3 = fakebarulho/120;
        if (num3 > 1)
        {
            num3 = 1;
        }
        GUI.Box(new Rect(85, Screen.height - 79, 10 + (75*num3), 10), string.Empty);
        // The exposure value is not capped, so an average above 1 makes this bar longer than the
        // noise bar's 85-pixel maximum.
        GUI.Box(new Rect(85, Screen.height - 56, 10 + (75*((fake_exposi + exposiback)/2)), 10), string.Empty);
        // Life and sprint are truncated to ints. With 100 life the bar is 10 + 200 = 210 pixels,
        // matching the background box below, and the label sits just right of the bar's end.
        num = (int) currentlife;
        sprint = (int) sprintbar;
        GUI.skin = guiskinammoL;
        Color cod32 = GUI.color;
        cod32.a = 0.6f;
        GUI.color = cod32;
        GUI.Box(new Rect(5, Screen.height - 30, 210, 20), string.Empty);
        Color cod33 = GUI.color;
        cod33.a = 1;
        GUI.color = cod33;
        GUI.skin = guiskin;
        GUI.Label(new Rect(15 + (num*2), Screen.height - 35, 400f, 25f), string.Empty + num + "%");
        GUI.Box(new Rect(5, Screen.height - 30, 10 + (num*2), 20), string.Empty);
        GUI.skin = guiskin2;
        // The alpha change only affects the sprint box, because alpha is reset to 1 right after
        // it.
        if (sprint < mintosrpint)
        {
            Color cod3 = GUI.color;
            cod3.a = 0.2f;
            GUI.color = cod3;
        }
        GUI.Box(new Rect(5, Screen.height - 40, 10 + (sprint*2), 10), string.Empty);
        Color cod34 = GUI.color;
        cod34.a = 1;
        GUI.color = cod34;
        // Shows the held item's nome. Guns (tipo 0) show quant and ammo as "quant / ammo", while
        // tipo 3, 4 and 5 show only "x" plus ammo.
        if (item[itemselected] >= 0)
        {
            GUI.skin = guiskinammoR;
            GUI.Label(
                new Rect(Screen.width - 210, Screen.height - 30, 200, 30),
                ((sc_gamecontrol)gamecontrol.GetComponent(typeof (sc_gamecontrol))).itemlist[item[itemselected]].nome);
            if (((sc_gamecontrol)gamecontrol.GetComponent(typeof (sc_gamecontrol))).itemlist[item[itemselected]].tipo ==
                0)
            {
                GUI.skin = guiskinammoR;
                GUI.Label(new Rect(Screen.width - 105, Screen.height - 60, 50, 30),
                          string.Empty + quant[itemselected]);
                GUI.skin = guiskinammoL;
                GUI.Label(new Rect(Screen.width - 50, Screen.height - 60, 100, 30),
                          string.Empty + "/ " + ammo[itemselected]);
                GUI.skin = guiskin;
            }
            if (((sc_gamecontrol)gamecontrol.GetComponent(typeof (sc_gamecontrol))).itemlist[item[itemselected]].tipo ==
                3)
            {
                GUI.skin = guiskinammoL;
                GUI.Label(new Rect(Screen.width - 50, Screen.height - 60, 100, 30),
                          string.Empty + "x" + ammo[itemselected]);
                GUI.skin = guiskin;
            }
            if (((sc_gamecontrol)gamecontrol.GetComponent(typeof (sc_gamecontrol))).itemlist[item[itemselected]].tipo ==
                4)
            {
                GUI.skin = guiskinammoL;
                GUI.Label(new Rect(Screen.width - 50, Screen.height - 60, 100, 30),
                          string.Empty + "x" + ammo[itemselected]);
                GUI.skin = guiskin;
            }
            if (((sc_gamecontrol)gamecontrol.GetComponent(typeof (sc_gamecontrol))).itemlist[item[itemselected]].tipo ==
                5)
            {
                GUI.skin = guiskinammoL;
                GUI.Label(new Rect(Screen.width - 50, Screen.height - 60, 100, 30),
                          string.Empty + "x" + ammo[itemselected]);
                GUI.skin = guiskin;
            }
        }
        LayerMask layers;
        var aimhit = false;
        RaycastHit hitInfo;
        var aimpoint = new Vector2(Screen.width/2, Screen.height/2);
        // For a gun in armstate 0, casts a ray from the gun's output point along its right axis,
        // up to 80 units, against a fixed layer mask. If it hits, the crosshair moves to the
        // screen position of the hit point; otherwise aimpoint stays at the screen centre.
        if (item[itemselected] >= 0 && armstate == 0 &&
            ((sc_gamecontrol)gamecontrol.GetComponent(typeof (sc_gamecontrol))).itemlist[item[itemselected]].tipo == 0 &&
            handitem != null)
        {
            layers = 2099456;
            aimhit = Physics.Raycast(
                ((sc_gunscript)handitem.GetComponent(typeof (sc_gunscript))).output.position,
                ((sc_gunscript)handitem.GetComponent(typeof (sc_gunscript))).output.right, out hitInfo, 80f,
                layers);
            if (aimhit)
            {
                aimpoint.x = cam.camera.WorldToScreenPoint(hitInfo.point).x;
                aimpoint.y = cam.camera.WorldToScreenPoint(hitInfo.point).y;
                // WorldToScreenPoint counts y from the bottom of the screen and GUI counts from
                // the top, so y is flipped.
                aimpoint.y = Screen.height - aimpoint.y;
            }
        }
        if (((sc_spawner)myspawner.GetComponent(typeof (sc_spawner))).state == 1)
        {
            if (armstate == 0 || armstate == 12 || armstate == 6)
            {
                // A negative interacttype means there is nothing to interact with. Otherwise
                // interactsign[interacttype] replaces the crosshair.
                if (interacttype < 0)
                {
                    if (!zooming && item[itemselected] >= 0)
                    {
                        if (
                            ((sc_gamecontrol)gamecontrol.GetComponent(typeof (sc_gamecontrol))).itemlist[
                                item[itemselected]].tipo == 0)
                        {
                            // A gun draws its crosshair only when its sc_gunscript.crosshair is
                            // set, while other item types always get one. In both cases a faint
                            // dot marks the screen centre, and the crosshair and hitmarker sit on
                            // aimpoint.
                            if (((sc_gunscript)handitem.GetComponent(typeof (sc_gunscript))).crosshair)
                            {
                                GUI.color = Color.white;
                                Color cod3 = GUI.color;
                                cod3.a = 0.4f;
                                GUI.color = cod3;
                                GUI.DrawTexture(
                                    new Rect((Screen.width/2) - 8, (Screen.height/2) - 8, 16, 16),
                                    pointcrosshair, ScaleMode.StretchToFill, true);
                                Color cod36 = GUI.color;
                                cod36.a = 1;
                                GUI.color = cod36;
                                GUI.DrawTexture(
                                    new Rect(aimpoint.x - 16, aimpoint.y - 16, 32, 32),
                                    crosshair, ScaleMode.StretchToFill, true);
                                GUI.color = Color.red;
                                Color cod37 = GUI.color;
                                cod37.a = hitM_conter;
                                GUI.color = cod37;
                                GUI.DrawTexture(new Rect(aimpoint.x - 16, aimpoint.y - 16, 32, 32), hitmarker,
                                                ScaleMode.StretchToFill, true);
                            }
                        }
                        else
                        {
                            GUI.color = Color.white;
                            Color cod38 = GUI.color;
                            cod38.a = 0.4f;
                            GUI.color = cod38;
                            GUI.DrawTexture(
                                new Rect((Screen.width/2) - 8, (Screen.height/2) - 8, 16, 16),
                                pointcrosshair, ScaleMode.StretchToFill, true);
                            Color cod39 = GUI.color;
                            cod39.a = 1;
                            GUI.color = cod39;
                            GUI.DrawTexture(new Rect(aimpoint.x - 16, aimpoint.y - 16, 32, 32),
                                            crosshair, ScaleMode.StretchToFill, true);
                            GUI.color = Color.red;
                            Color cod310 = GUI.color;
                            cod310.a = hitM_conter;
                            GUI.color = cod310;
                            GUI.DrawTexture(new Rect(aimpoint.x - 16, aimpoint.y - 16, 32, 32), hitmarker,
                                            ScaleMode.StretchToFill, true);
                        }
                    }
                }
                else
                {
                    GUI.DrawTexture(new Rect((Screen.width/2) - 16, (Screen.height/2) - 16, 32, 32),
                                    interactsign[interacttype], ScaleMode.StretchToFill, true);
                }
            }
            // Revive bar: the background is 510 pixels wide and the fill is rpcbar+10 wide from
            // the same left edge. The label joins frase[51] with the playername of the
            // sc_deadplayer on revivetarget, so revivetarget must be set in this state.
            if (armstate == 10)
            {
                GUI.skin = guiskinammoL;
                num = 500;
                GUI.Box(
                    new Rect((Screen.width/2) - 250, (Screen.height/2) - 10, num + 10, 20), string.Empty);
                GUI.skin = guiskinammoR;
                num = (int) rpcbar;
                GUI.Box(
                    new Rect((Screen.width/2) - 250, (Screen.height/2) - 10, num + 10, 20), string.Empty);
                GUI.skin = guiskin2;
                GUI.Label(
                    new Rect((Screen.width/2) - 300, (Screen.height/2) - 50, 600f, 50f),
                    ((sc_gamecontrol)gamecontrol.GetComponent(typeof (sc_gamecontrol))).language[
                        ((sc_gamecontrol)gamecontrol.GetComponent(typeof (sc_gamecontrol))).languageset].frase[51] +
                    ((sc_deadplayer)revivetarget.GetComponent(typeof (sc_deadplayer))).playername);
            }
            // The message colour comes from message_col, with message_a as alpha. The fade only
            // advances while the spawner state is 1.
            GUI.skin = guiskin2;
            GUI.color = message_col;
            Color cod311 = GUI.color;
            cod311.a = message_a;
            GUI.color = cod311;
            GUI.Label(new Rect((Screen.width/2) - 300, (Screen.height/2) - 25, 600f, 50f),
                      the_message);
            message_a -= 0.5f*Time.deltaTime;
            if (!(message_a >= 0))
            {
                message_a = 0;
            }
            GUI.color = Color.white;
        }
        // Pre-start prompt for gamestate 3. It is shown only to the controlled player, and is
        // hidden while Tab is held. Pressing Return here sets gamestarted on the match controller.
        if (((sc_gamecontrol)gamecontrol.GetComponent(typeof (sc_gamecontrol))).gamestate == 3 &&
            !((sc_matchcontroller)
              ((sc_gamecontrol)gamecontrol.GetComponent(typeof (sc_gamecontrol))).matchcontroller.GetComponent(
                  typeof (sc_matchcontroller))).gamestarted &&
            ((sc_spawner)myspawner.GetComponent(typeof (sc_spawner))).state == 1 && !Input.GetKey(KeyCode.Tab) &&
            controled)
        {
            GUI.skin = guiskin2;
            GUI.Label(new Rect((Screen.width/2) - 300, (Screen.height/2) - 125, 600f, 100f),
                      ((sc_gamecontrol)gamecontrol.GetComponent(typeof (sc_gamecontrol))).language[
                          ((sc_gamecontrol)gamecontrol.GetComponent(typeof (sc_gamecontrol))).languageset].frase[35]);
            if (Input.GetKeyDown(KeyCode.Return))
            {
                ((sc_matchcontroller)
                 ((sc_gamecontrol)gamecontrol.GetComponent(typeof (sc_gamecontrol))).matchcontroller.GetComponent(
                     typeof (sc_matchcontroller))).gamestarted = true;
            }
        }
        // Waiting text for gamestate 6. It shows while a "matchdata(Clone)" object exists and its
        // sc_matchdata.isstarted is false; that object is looked up by name on every GUI event.
        if (((sc_gamecontrol)gamecontrol.GetComponent(typeof (sc_gamecontrol))).gamestate == 6 &&
            GameObject.Find("matchdata(Clone)") != null &&
            !((sc_matchdata) GameObject.Find("matchdata(Clone)").GetComponent(typeof (sc_matchdata))).isstarted &&
            ((sc_spawner)myspawner.GetComponent(typeof (sc_spawner))).state == 1)
        {
            GUI.skin = guiskin2;
            GUI.Label(new Rect((Screen.width/2) - 300, (Screen.height/2) - 125, 600f, 100f),
                      ((sc_gamecontrol)gamecontrol.GetComponent(typeof (sc_gamecontrol))).language[
                          ((sc_gamecontrol)gamecontrol.GetComponent(typeof (sc_gamecontrol))).languageset].frase[34]);
        }
        // One 35-pixel row per slot, starting 175 pixels above the screen centre. Ten slots
        // therefore span from 175 above to 175 below centre.
        num = 0;
        while (num < item.Length)
        {
            // The itemtoselect row gets a background at alpha 0.3 and the others at 0.1. In the
            // next block the sprite is drawn at alpha 1 for itemselected and 0.6 for the rest.
            if (num == itemtoselect)
            {
                Color cod3 = GUI.color;
                cod3.a = 0.3f;
                GUI.color = cod3;
            }
            else
            {
                Color cod3 = GUI.color;
                cod3.a = 0.1f;
                GUI.color = cod3;
            }
            GUI.DrawTexture(
                new Rect(Screen.width - 100, (Screen.height/2) - 175 + (35*num), 96, 33),
                ((sc_gamecontrol)gamecontrol.GetComponent(typeof (sc_gamecontrol))).backsprite,
                ScaleMode.StretchToFill, true);
            // Empty slots and items without a sprite show only the background.
            if (item[num] >= 0 && (((sc_gamecontrol)gamecontrol.GetComponent(typeof (sc_gamecontrol))).itemlist[item[num]].sprite != null))
            {
                if (num == itemselected)
                {
                    Color cod3 = GUI.color;
                    cod3.a = 1;
                    GUI.color = cod3;
                }
                else
                {
                    Color cod3 = GUI.color;
                    cod3.a = 0.6f;
                    GUI.color = cod3;
                }
                GUI.DrawTexture(
                    new Rect(Screen.width - 100, (Screen.height/2) - 175 + (35*num), 96, 33),
                    ((sc_gamecontrol)gamecontrol.GetComponent(typeof (sc_gamecontrol))).itemlist[item[num]].sprite,
                    ScaleMode.StretchToFill, true);
            }
            num++;
        }
    }

    /// <summary>
    /// Sets the hitmarker alpha that OnGUI uses to tint the hitmarker texture red.
    /// </summary>
    public virtual void add_hitmarker()
    {
        hitM_conter = 2;
    }

    /// <summary>
    /// Destroys the placer object along with this player.
    /// </summary>
    public virtual void OnDestroy()
    {
        if (placer != null)
        {
            UnityEngine.Object.Destroy(placer.gameObject);
        }
    }

    /// <summary>
    /// Turns the flash light on and sets flashconter to 100.
    /// </summary>
    [RPC]
    public virtual void activelight()
    {
        flashconter = 100;
        flash.light.enabled = true;
    }

    /// <summary>
    /// Adds a splat at a random screen position with a random texture at alpha 0.4. The integer
    /// Random.Range excludes its maximum, so the type is always a valid bloodspill index. Once all
    /// slots are live, slot 0 is overwritten instead.
    /// </summary>
    [RPC]
    public virtual void spillblood()
    {
        int slot = 0;
        if (bloods < bloodalpha.Length)
        {
            slot = bloods;
            bloodalpha[slot] = 0.4f;
            bloodpos[slot].x = UnityEngine.Random.Range(0, Screen.width);
            bloodpos[slot].y = UnityEngine.Random.Range(0, Screen.height);
            bloodtype[slot] = UnityEngine.Random.Range(0, bloodspill.Length);
            bloods++;
        }
        else
        {
            slot = 0;
            bloodalpha[slot] = 0.4f;
            bloodpos[slot].x = UnityEngine.Random.Range(0, Screen.width);
            bloodpos[slot].y = UnityEngine.Random.Range(0, Screen.height);
            bloodtype[slot] = UnityEngine.Random.Range(0, bloodspill.Length);
        }
    }

    /// <summary>
    /// Finds the game controller again, destroys the current belt model, and for itemid &gt;= 0
    /// instantiates that item's prefab under cintopos at zero local pose. A negative id leaves the
    /// belt empty.
    /// </summary>
    [RPC]
    public virtual void changecintoitem(int itemid)
    { 
        gamecontrol = GameObject.Find("gamecontroler").transform;
        if (gamecontrol != null)
        {
            if (cintoitem != null)
            {
                UnityEngine.Object.Destroy(cintoitem.gameObject);
            }
            if (itemid >= 0)
            {
                cintoitem =
                    (Transform)
                    UnityEngine.Object.Instantiate(
                        ((sc_gamecontrol)gamecontrol.GetComponent(typeof (sc_gamecontrol))).itemlist[itemid].prefab);
                cintoitem.parent = cintopos;
                cintoitem.localPosition = Vector3.zero;
                cintoitem.localEulerAngles = Vector3.zero;
            }
        }
    }

    /// <summary>
    /// Same as changecintoitem but for the hand model under handpos. generatehanditem calls it
    /// locally and sends it to the other peers, so every peer shows the same held model.
    /// </summary>
    [RPC]
    public virtual void changeitem(int itemid)
    {
        gamecontrol = GameObject.Find("gamecontroler").transform;
        if (gamecontrol != null)
        {
            if (handitem != null)
            {
                UnityEngine.Object.Destroy(handitem.gameObject);
            }
            if (itemid >= 0)
            {
                handitem =
                    (Transform)
                    UnityEngine.Object.Instantiate(
                        ((sc_gamecontrol)gamecontrol.GetComponent(typeof (sc_gamecontrol))).itemlist[itemid].prefab);
                handitem.parent = handpos;
                handitem.localPosition = Vector3.zero;
                handitem.localEulerAngles = Vector3.zero;
            }
        }
    }

    /// <summary>
    /// Start sends this with OthersBuffered, so players who join later still receive the name.
    /// </summary>
    [RPC]
    public virtual void setmyname(string RPCplayername)
    {
        playername = RPCplayername;
    }

    [RPC]
    public virtual void playitemsound()
    {
        if (handitem.audio != null)
        {
            handitem.audio.Play();
        }
    }

    /// <summary>
    /// Rewind restarts the clip from its beginning even if it is already playing, then the speed is
    /// set before it plays.
    /// </summary>
    [RPC]
    public virtual void playarmanim(string anim_name, float animspeed)
    {
        ((Animation) chest.GetComponent(typeof (Animation))).animation.Rewind(anim_name);
        ((Animation) chest.GetComponent(typeof (Animation))).animation[anim_name].speed = animspeed;
        ((Animation) chest.GetComponent(typeof (Animation))).animation.Play(anim_name);
    }

    /// <summary>
    /// Blends into the clip over `time` seconds without rewinding, so a clip that is already
    /// playing continues from its current position.
    /// </summary>
    [RPC]
    public virtual void fadearmanim(string anim_name, float time, float animspeed)
    {
        ((Animation) chest.GetComponent(typeof (Animation))).animation[anim_name].speed = animspeed;
        ((Animation) chest.GetComponent(typeof (Animation))).animation.CrossFade(anim_name, time);
    }

    [RPC]
    public virtual void playleganim(string anim_name, float animspeed)
    {
        ((Animation) legs.GetComponent(typeof (Animation))).animation.Rewind(anim_name);
        ((Animation) legs.GetComponent(typeof (Animation))).animation[anim_name].speed = animspeed;
        ((Animation) legs.GetComponent(typeof (Animation))).animation.Play(anim_name);
    }

    [RPC]
    public virtual void fadeleganim(string anim_name, float time, float animspeed)
    {
        ((Animation) legs.GetComponent(typeof (Animation))).animation[anim_name].speed = animspeed;
        ((Animation) legs.GetComponent(typeof (Animation))).animation.CrossFade(anim_name, time);
    }

    /// <summary>
    /// Like setmyname, Start sends this buffered to the other peers.
    /// </summary>
    [RPC]
    public virtual void setid(int id)
    {
        myid = id;
    }

    /// <summary>
    /// Acts only on the owner. The message is always shown. Ammo goes to the selected slot if it
    /// holds RPCid, otherwise to the first slot holding it; if no slot holds it, the ammo is
    /// dropped.
    /// </summary>
    [RPC]
    public virtual void receiveammo(int RPCid, int RPCammo)
    {
        if (networkView.isMine)
        {
            message_col = Color.white;
            the_message = ((sc_gamecontrol)gamecontrol.GetComponent(typeof (sc_gamecontrol))).language[
                ((sc_gamecontrol)gamecontrol.GetComponent(typeof (sc_gamecontrol))).languageset].frase[53] +
                          ((sc_gamecontrol)gamecontrol.GetComponent(typeof (sc_gamecontrol))).itemlist[RPCid].nome;
            message_a = 1;
            if (item[itemselected] == RPCid)
            {
                ammo[itemselected] = ammo[itemselected]+RPCammo;
            }
            else
            {
                var slot = -1;
                for (var i = 0; i < item.Length; i++)
                {
                    if (item[i] == RPCid)
                    {
                        slot = i;
                        // Setting i to the array length ends the loop at the first match.
                        i = item.Length;
                    }
                }
                if (slot >= 0)
                {
                    ammo[slot] = ammo[slot] + RPCammo;
                }
            }
        }
    }

    /// <summary>
    /// Acts only on the owner. The item goes into the first empty (-1) slot. If every slot is full,
    /// nothing changes and no message is shown.
    /// </summary>
    [RPC]
    public virtual void receiveitem(int RPCid, int RPCquant, int RPCammo)
    {
        if (networkView.isMine)
        {
            var slot = -1;
            for (var i = 0; i < item.Length; i++)
            {
                if (item[i] == -1)
                {
                    slot = i;
                    i = item.Length;
                }
            }
            if (slot >= 0)
            {
                item[slot] = RPCid;
                quant[slot] = RPCquant;
                ammo[slot] = RPCammo;
                message_col = Color.white;
                the_message = ((sc_gamecontrol)gamecontrol.GetComponent(typeof (sc_gamecontrol))).itemlist[
                    RPCid].nome;
                message_a = 1;
                // Rebuilds the hand model if the new item landed in the slot already selected.
                if (slot == itemselected)
                {
                    generatehanditem();
                }
            }
        }
    }

    /// <summary>
    /// The camera is parented to campos with a zero local pose first. start_eyey is read from the x
    /// of campos's grandparent local position. Appearance is applied with beard -1, name and id are
    /// sent buffered, and generatehanditem runs last so the held item is built and broadcast.
    /// </summary>
    public virtual void Start()
    {
        timecontroler = (sc_timecontrol)FindObjectOfType(typeof (sc_timecontrol));
        cam.parent = campos;
        cam.localPosition = Vector3.zero;
        cam.localEulerAngles = Vector3.zero;
        start_eyey = cam.parent.parent.localPosition.x;
        eyey = start_eyey;
        currentlife = GetComponent<sc_life>().quantia;
        sync_aparence(-1, myskin, beardcolor, shirtcolor);
        networkView.RPC("setmyname", RPCMode.OthersBuffered, playername);
        networkView.RPC("setid", RPCMode.OthersBuffered, myid);
        generatehanditem();
    }

    /// <summary>
    /// Builds the held item for itemselected locally, then tells other peers. The final changeitem
    /// RPC goes out whether or not the slot is empty.
    /// </summary>
    public virtual void generatehanditem()
    {
        changeitem(item[itemselected]);
        if (item[itemselected] >= 0)
        {
            // For guns with hidemagonoutammo, the magazine mesh is hidden while the slot's quant
            // is zero or less.
            if (handitem.GetComponent<sc_gunscript>() != null && handitem.GetComponent<sc_gunscript>().hidemagonoutammo && quant[itemselected] <= 0)
            {
                handitem.GetComponent<sc_gunscript>().magmesh.renderer.enabled = false;
            }
            animateinoptions();
        }
        else
        {
            // With an empty slot, nogunidle is crossfaded locally and the same clip is sent with
            // the local clip speed.
            chest.animation.CrossFade("nogunidle", 0.2f);
            networkView.RPC("fadearmanim", RPCMode.Others, "nogunidle", 0.2f, chest.animation["nogunidle"].speed);
        }
        networkView.RPC("changeitem", RPCMode.Others, item[itemselected]);
    }

    /// <summary>
    /// Requires item[itemselected] &gt;= 0, because it indexes itemlist. The hold clip depends on
    /// tipo: 0 uses the gun's idleanim, 2 sc_meelegun.holdanim, 3 sc_consumable.holdanim and 5
    /// sc_fortification.hold_anim. Any other tipo, or a missing handitem, keeps "nogunidle".
    /// </summary>
    public virtual void animateinoptions()
    {
        var anim = "nogunidle";
        var tipo = ((sc_gamecontrol)gamecontrol.GetComponent(typeof (sc_gamecontrol))).itemlist[item[itemselected]].tipo;
        if (handitem != null)
        {
            if (tipo == 0) anim = handitem.GetComponent<sc_gunscript>().idleanim;
            if (tipo == 2) anim = handitem.GetComponent<sc_meelegun>().holdanim;
            if (tipo == 3) anim = handitem.GetComponent<sc_consumable>().holdanim;
            if (tipo == 5) anim = handitem.GetComponent<sc_fortification>().hold_anim;
        }
        chest.animation.CrossFade(anim, 0.2f);
        // Other peers get the same clip, blend time and the local clip speed, so their view of the
        // arms matches.
        networkView.RPC("fadearmanim", RPCMode.Others, anim, 0.2f, chest.animation[anim].speed);
    }

    /// <summary>
    /// Passes the request to generate_bulding on the scene's "matchcontroller(Clone)" object.
    /// </summary>
    [RPC]
    public virtual void call_for_fort(int fabid, int ownerid, Vector3 pos, Quaternion rot)
    {
        ((sc_matchcontroller)GameObject.Find("matchcontroller(Clone)").GetComponent(typeof (sc_matchcontroller))).generate_bulding(fabid, ownerid, pos, rot);
    }

    /// <summary>
    /// Adds to stuntef, so stuns received close together stack.
    /// </summary>
    [RPC]
    public virtual void stun_me(float amount)
    {
        stuntef += amount;
    }

    [RPC]
    public virtual void playasound(int RPCsound, int RPCsource)
    {
        soundsources[RPCsource].clip = sounds[RPCsound];
        soundsources[RPCsource].Play();
    }

    /// <summary>
    /// Turns the bleed particles on or off on the peer that receives the call.
    /// </summary>
    [RPC]
    public virtual void setbleeding(bool isit)
    {
        bleedpart.particleSystem.emissionRate = isit ? 20 : 0;
    }

    /// <summary>
    /// Acts only on the owner. The first stack sends setbleeding(true) with AllBuffered, so the
    /// particles start on every peer, including later joiners. Every call adds one stack and resets
    /// bleedingconter to 15.
    /// </summary>
    [RPC]
    public virtual void addbleed()
    {
        if (networkView.isMine)
        {
            if (bleeding <= 0)
            {
                networkView.RPC("setbleeding", RPCMode.AllBuffered, true);
            }
            bleeding = bleeding + 1;
            bleedingconter = 15;
        }
    }

    /// <summary>
    /// Adds the receiverammo of the gun prefab for the item in slot itemtoload, so that item's
    /// prefab must carry sc_gunscript. Then shows the same pickup message as receiveammo.
    /// </summary>
    [RPC]
    public virtual void receiveammocrate()
    {
        if (networkView.isMine && itemtoload >= 0)
        {
            var gc = (sc_gamecontrol)gamecontrol.GetComponent(typeof (sc_gamecontrol));
            ammo[itemtoload] = ammo[itemtoload] + gc.itemlist[item[itemtoload]].prefab.GetComponent<sc_gunscript>().receiverammo;
            message_col = Color.white;
            the_message = gc.language[gc.languageset].frase[53] + gc.itemlist[item[itemtoload]].nome;
            message_a = 1;
        }
    }

    /// <summary>
    /// The owner answers with its current beard, skin, beard colour and shirt colour. The reply
    /// goes only to peers connected now, because it is not buffered.
    /// </summary>
    [RPC]
    public virtual void ask_aparence()
    {
        if (networkView.isMine)
        {
            networkView.RPC("sync_aparence", RPCMode.Others, beardnum, myskin, beardcolor, shirtcolor);
        }
    }

    /// <summary>
    /// Stores skin, beard colour and shirt colour, then applies the materials. The old beard is
    /// always destroyed; a new one is built at beardpos's pose and parented there only for
    /// RPCbeardnum &gt;= 0. Its hair colour goes on the renderer that sc_reference.refer points to.
    /// </summary>
    [RPC]
    public virtual void sync_aparence(int RPCbeardnum, int RPCmyskin, int RPCbeardcolor, int RPCshirtcolor)
    {
        myskin = RPCmyskin;
        beardcolor = RPCbeardcolor;
        shirtcolor = RPCshirtcolor;
        for (var i = 0; i < skinpos.Length; i++)
        {
            skinpos[i].renderer.material = skincolors[RPCmyskin];
        }
        for (var i = 0; i < camisapos.Length; i++)
        {
            camisapos[i].renderer.material = camisacolors[RPCshirtcolor];
        }
        if (beard != null)
        {
            UnityEngine.Object.Destroy(beard.gameObject);
        }
        if (RPCbeardnum >= 0)
        {
            beard = (Transform)UnityEngine.Object.Instantiate(beardprefabs[RPCbeardnum], beardpos.position, beardpos.rotation);
            beard.parent = beardpos;
            beard.GetComponent<sc_reference>().refer.renderer.material = haircolors[RPCbeardcolor];
        }
        ap_synced = true;
    }

    /// <summary>
    /// Acts only on the owner. It resends the held item and armrottype to other peers, the arm clip
    /// when armstate is 0, and "standing" for the legs when legstate is 1. animateinoptions also
    /// crossfades locally while doing this.
    /// </summary>
    [RPC]
    public virtual void asktheplayeranim()
    {
        if (networkView.isMine)
        {
            networkView.RPC("changeitem", RPCMode.Others, item[itemselected]);
            networkView.RPC("setrot", RPCMode.Others, armrottype);
            if (armstate == 0)
            {
                if (item[itemselected] >= 0) animateinoptions();
                else networkView.RPC("fadearmanim", RPCMode.Others, "nogunidle", 0.2f, chest.animation["nogunidle"].speed);
            }
            if (legstate == 1)
            {
                networkView.RPC("fadeleganim", RPCMode.Others, "standing", 0.2f, legs.animation["standing"].speed);
            }
        }
    }

    public virtual void Main ()  {
    }

}
