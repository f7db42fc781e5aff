/*
 * Runs one persistent controller that keeps the player's profile, settings, money and inventory in
 * PlayerPrefs, draws every menu screen through immediate-mode GUI, and starts, joins and ends
 * sessions with Unity's Network and MasterServer calls. The integer gamestate ties it together.
 * OnGUI picks the screen from it, buttons change it and load scenes, and the scene-load and
 * network callbacks read it to decide whether to spawn a host's or a client's spawner, retry
 * another address or show an error. Start writes defaults on first run before loading, and the
 * shop, profile and options screens save when values change or when the player leaves them.
 */
using UnityEngine;

[System.Serializable]
public class sc_gamecontrol : MonoBehaviour{
	
	//audio
	public float audiovol = 1;
	public float musicvol = 1;
	
	/// <summary>
	/// When true at hosting time, the server is also registered with the master server. The
	/// nickname screen overwrites it with the opposite of sp on every GUI call, while the server
	/// creation screen lets the player toggle it.
	/// </summary>
	public bool saveinlist = true;
	/// <summary>
	/// Turns on the public-address and connection test that decides whether the host started from
	/// state 2 uses NAT. Like saveinlist, it is forced to the opposite of sp there.
	/// </summary>
	public bool testnat = true;
	//gui skin
	public string buildversion = "alpha 0.1.0";
	/// <summary>
	/// Part of every PlayerPrefs key, built as ZB_ plus this value plus a suffix. Changing it makes
	/// load find nothing stored and fall back to its defaults, and it also makes Start treat the
	/// next launch as a first run.
	/// </summary>
	public string saveversion = "v001";
	
	/// <summary>
	/// Selects the active screen and phase. OnGUI draws only the block whose number matches,
	/// buttons jump to other values, and OnLevelWasLoaded and the network callbacks branch on 3
	/// (hosting), 5 (client connecting), 6 (client connected), 8 and 12.
	/// </summary>
	public int gamestate;
	
	public GUISkin guiskin;
	public GUISkin guisking;
	public GUISkin guiskinerr;
	public GUISkin guiSlist;
	public GUISkin newgui_square;
	public GUISkin newgui_square2;
	public GUISkin newgui_square3;
	/// <summary>
	/// Button backdrops. Entry 0 sits behind ordinary rows, entry 1 is stretched 60 px wider behind
	/// sliders, and entry 2 backs text fields and the shop's action column, so at least three
	/// textures are required.
	/// </summary>
	public Texture[] newhud;
	//drop name
	public string playernick;
	/// <summary>
	/// Port for hosting and connecting. porttostring mirrors it for the text fields, and each port
	/// field reparses the text on every GUI call. Because a failed parse leaves 0, empty or
	/// non-numeric text becomes 25678.
	/// </summary>
	public int porttoconec = 25334;
	public string porttostring ;
	/// <summary>
	/// Sent with Network.Connect as the join password. The text fields limit it to 10 or 19
	/// characters depending on the screen.
	/// </summary>
	public string the_password;
	//camera2
	
	public Transform cam;
	//fundo
	public Texture menulogo;
	public Texture fscreenbuton;
	//err info
		//linha separação
	public Texture SL_line;
	//logoaspect
	public float logoaspect = 1.8f;
	//-------------------------------------------------oções de rede------------------------------\\setor da rede
	//var do spawneriniciobo
	public Transform spawnerprefab;
	/// <summary>
	/// Prefabs used by OnLevelWasLoaded for a host. The spawner and the match data are created with
	/// Network.Instantiate so that connected peers get them too, while the match controller is made
	/// with plain Instantiate and stays local.
	/// </summary>
	public Transform matchcontrollerprefab;
	public Transform matchdataprefab;
	/// <summary>
	/// Refreshed every Update from any object named matchdata(Clone). A client that never created
	/// one still gets the copy the host instantiated over the network.
	/// </summary>
	public Transform matchdata;
	public Transform matchcontroller;
	public Transform scenecontroller;
	//gerar lista
	public string errormsg;
	public Transform[] loadingobjects;
	//variaveis pra esperar confirmação do jogador que ele quer conectar
	public bool iamserver;
	
	//variaveis da conexão
	public HostData[] hostData;
	
	//------------------------------------------------------------------------------------------\\
	//variaveis de jogo
	public float mousesense = 1;
	/// <summary>
	/// Stored as 1 or 0 because PlayerPrefs has no boolean type. It is copied into every spawner
	/// this controller creates.
	/// </summary>
	public bool autoreload;
	public bool autoaim;
	public int lastscore;
	/// <summary>
	/// Shown on the game over screen, where seconds under 10 get a leading zero.
	/// </summary>
	public int timesurvivedsecs;//o minimo dos minimos
	public int timesurvivedmins;
	//assets ja carregados
	
	public Texture backsprite;
	public Texture enabledsign;
	public Texture disabledsign;
	public Texture searchsign;
	public Texture ref_sign;
	//varclasses
	public int languageset = 1;
	
	/// <summary>
	/// Localised string tables. Labels read language[languageset].frase[n], so every table must
	/// hold every index used here. The flag row draws one button per table, and each button sets
	/// languageset to that table's index.
	/// </summary>
	public sc_linguajar[] language;
	/// <summary>
	/// Item catalogue. Inventory slots, shopselected and the entries of itemtosell are all indices
	/// into it. Its price, sellprice, tipo, nome, sprite and prefab drive the shop list, the stat
	/// bars and the 3D preview.
	/// </summary>
	public sc_item[] itemlist;
	
	//variaveis do mouse
	public int screenlastx;
	/// <summary>
	/// Windowed width and height. They are taken first in Start and again just before switching to
	/// fullscreen, so the fullscreen button can restore them when leaving fullscreen.
	/// </summary>
	public int screenlasty;
	/// <summary>
	/// One-shot request. The next OnLevelWasLoaded calls Network.Disconnect with 200 as the timeout
	/// and then clears this flag.
	/// </summary>
	public bool disconecplease;
	/// <summary>
	/// Records whether the state 2 connection test chose NAT. ispub records whether the public
	/// address was found connectable.
	/// </summary>
	public bool cannat;
	public bool ispub;
	public bool canlist;
	/// <summary>
	/// Single-player toggle set in state 15. While on, it blocks the server list button in state 1
	/// and turns off listing and the NAT test in state 2.
	/// </summary>
	public bool sp;
	/// <summary>
	/// Addresses tried in order when joining. trynow is the index in use and ipstotry the count;
	/// OnFailedToConnect moves to the next address until trynow reaches ipstotry-1. The
	/// direct-connect screens edit only entry 0, so the array needs at least one element.
	/// </summary>
	public string[] ipstoconec;
	public int trynow;
	public int ipstotry = 1;
	
	/// <summary>
	/// The initializer value reaches storage only through the first-run save in Start. Any later
	/// load with no stored key defaults to 0.
	/// </summary>
	public int money = 100;
	/// <summary>
	/// Inventory. Each slot holds an itemlist index, or -1 when empty. The screens address slots 0
	/// to 9, and entering a match copies every slot into the spawner's inve array, which must be at
	/// least as long.
	/// </summary>
	public int[] invent;
	/// <summary>
	/// Itemlist indices offered for sale. The shop never walks this directly; it always goes
	/// through shoparray.
	/// </summary>
	public int[] itemtosell;
	/// <summary>
	/// Display order for the shop. Each entry is a position in itemtosell. sortby_type_price
	/// rewrites all of it, so its length decides how many offers appear, and it must not be longer
	/// than itemtosell.
	/// </summary>
	public int[] shoparray;
	public int solength;
	/// <summary>
	/// Scroll offset into shoparray for the shop list. It is clamped between 0 and the number of
	/// rows that do not fit.
	/// </summary>
	public int shopadicional;
	/// <summary>
	/// itemlist index shown in the 3D preview and priced in the sidebar. A value of -1 means
	/// nothing is selected.
	/// </summary>
	public int shopselected = -1;
	/// <summary>
	/// Its meaning follows shoptype. In buy mode it is a position in shoparray; in sell mode it is
	/// an inventory slot index.
	/// </summary>
	public int shoparrayselected = -1;
	/// <summary>
	/// 0 is buy mode and 1 is sell mode. A sale sets -1, so neither action button is drawn until
	/// something is picked again.
	/// </summary>
	public int shoptype;
	public Texture lockicon;
	public Texture backitem;
	public int selecteditem = -1;
	public int buyitem;
	/// <summary>
	/// First-run flag read from the _start key in Start. A value of 0 means no earlier save exists
	/// under this saveversion.
	/// </summary>
	public int juststarted;
	/// <summary>
	/// The spawner this controller created last. Update keeps its matchdata reference pointed at
	/// the current match data object.
	/// </summary>
	public Transform instedspawner;
	
	/// <summary>
	/// Money earned in the last match, shown on the end screens. It is set to 0 when a connected
	/// client loses the server.
	/// </summary>
	public int lastaccmoney;
	/// <summary>
	/// Its _Blend float is forced to 0 on every GUI call outside states 3 and 6.
	/// </summary>
	public Material skymaterial;
	/// <summary>
	/// Per-language x offsets for the on/off sign next to the auto-reload and auto-aim buttons.
	/// They are indexed by languageset, so each array needs one entry per language table.
	/// </summary>
	public int[] botaosizereload;
	public int[] botaosizeaim;
	/// <summary>
	/// First host row shown in the server lists. listmaxroll is the slider maximum: the host count
	/// minus the rows that fit, never below 0.
	/// </summary>
	public int listinicio;
	public int listmaxroll;
	/// <summary>
	/// Frame selector, reset to 0 at the top of each OnGUI call. A screen sets 1 for the menu frame
	/// with the character preview or 2 for the shop frame with the item preview, and the chosen
	/// frame is drawn after the screen.
	/// </summary>
	public int sharedhud;
	/// <summary>
	/// Prefab and live instance of the character preview. update_manequim destroys the instance and
	/// rebuilds it.
	/// </summary>
	public Transform manequimfab;
	public Transform elmanequim;
	/// <summary>
	/// Delayed refresh counter. Setting it to 1 makes Update count it up 2, 3, 4, 5, 6; on the
	/// fifth Update it passes the &gt;5 test, both previews are rebuilt, and it resets to 0. At 0
	/// it stays idle.
	/// </summary>
	public int mane_up_cont;
	/// <summary>
	/// Prefab and instance of the rotating pivot that holds the shop item preview. item_show is the
	/// item instance parented under it.
	/// </summary>
	public Transform itempivofab;
	public Transform itempivo;
	public Transform item_show;
	/// <summary>
	/// Pending graphics choices edited in state 20 and applied together only by the apply button.
	/// pretend_resolution is an index into Screen.resolutions.
	/// </summary>
	public int pretend_resolution;
	public int pretend_vsync;
	public int pretend_antialias;
	public int pretend_texture;
	
	public byte[] bytearray;
	/// <summary>
	/// Beard choice as an index into the player prefab's beardprefabs, or -1 for none. The colour
	/// fields index skincolors, camisacolors and haircolors.
	/// </summary>
	public int my_beard = -1;
	public int my_beardcolor;
	public int my_shirtcolor;
	public int my_skincolor;
	/// <summary>
	/// Source of the material arrays and beard prefabs used by the preview. It must carry an
	/// sc_player component.
	/// </summary>
	public Transform playerprefab;
	
	/// <summary>
	/// Output buffer of inttobyte, written in place. It must hold at least four bytes.
	/// </summary>
	public byte[] quadribyte;
	/// <summary>
	/// Output buffer of bytetobit. It must hold at least eight entries.
	/// </summary>
	public bool[] octabit;
	/// <summary>
	/// Inventory slot being dragged in state 23, or -1 when no drag is active.
	/// </summary>
	public int onmouse = -1;
	public Vector2 pivo_vec2;
	/// <summary>
	/// When true, each scene load schedules clearing of every renderer's lightmap. It is toggled on
	/// the graphics screen.
	/// </summary>
	public bool turnoff_LM;
	/// <summary>
	/// Frame counter for the lightmap clearing. A value of -1 means idle, and OnLevelWasLoaded sets
	/// it to 0 to start the count.
	/// </summary>
	public int turnoffonter;
	/// <summary>
	/// Name typed for a new server in state 25. Hosting refuses names shorter than four characters
	/// and sets tooshort_s_name to show the warning.
	/// </summary>
	public string S_name;
	/// <summary>
	/// NAT flag passed to InitializeServer when hosting from state 25.
	/// </summary>
	public bool usarNat;
	public bool tooshort_s_name;
	/// <summary>
	/// hostData index picked in the server browser. A value of -1 greys out the join button.
	/// </summary>
	public int server_select;
	public ConnectionTesterStatus testvar;
	/// <summary>
	/// Filter text for the server browser. strstr matches it against each game name, ignoring case,
	/// and empty text matches every name.
	/// </summary>
	public string searching_server;
	/// <summary>
	/// Splits a byte into octabit, least significant bit first, by shifting right i places and
	/// testing the remainder of division by 2. For example, 5 sets entries 0 and 2 and clears the
	/// rest. It always returns true; callers read octabit afterwards.
	/// </summary>
	public bool bytetobit(byte n)
	{
		for(int i = 0; i < 8; i++)
		{
			if(((n>>i*1)%2)==1)
				octabit[i] = true;
			else
				octabit[i] = false;
		}
		return true;
	}
	/// <summary>
	/// Writes n into quadribyte in little-endian order, taking the low byte of n shifted right by
	/// 0, 8, 16 and 24. For example, 258 gives 2, 1, 0, 0, and -1 gives four 255s because the shift
	/// keeps the sign and the cast keeps only the low eight bits. It always returns true.
	/// </summary>
	public bool inttobyte(int n)
	{
		for(int i = 0; i < 4; i++)
		{
			quadribyte[i] = (byte)(n >> 8*i);
		}
		return true;
	}
	/// <summary>
	/// Rebuilds an int from four little-endian bytes starting at pos, the inverse of inttobyte, so
	/// pos+3 must lie inside vetor. The last byte is shifted by 24 into the sign bit, so 255, 255,
	/// 255, 255 sums to -1.
	/// </summary>
	public int bytestoint(byte[] vetor, int pos)
	{
		int n = 0;
		for(int i = 0; i < 4; i++)
		{
			Debug.Log(UnityEngine.Random.Range(0,256));
			n += vetor[pos+i] << 8*i;
		}
		return n;
	}
	public void save_onfile()
	{
		for(int i = 0; i < 10; i++)
		{
		}
	}
	//sort array
	public void sortby_type_price()
	{
		// Rebuilds shoparray so offers are grouped by ascending tipo and, within each group, by
		// ascending price. Example: itemtosell entries A (tipo 2, price 50), B (tipo 0, price 30)
		// and C (tipo 0, price 10). The type pass turns 0,1,2 into 1,2,0 (B, C, A); the price pass
		// then reorders the tipo 0 group to give 2,1,0, so C, B, A are listed.
		int sw = 0;
		int i=0;
		// Starts from the identity order, so any earlier ordering has no effect on the result.
		for(i = 0 ; i < shoparray.Length; i++)
		shoparray[i] = i;
		
		i = 0;
		// Gnome sort on tipo. A swap steps back one place to recheck the moved entry; otherwise
		// the scan moves forward. Only a strictly smaller type swaps, so entries of equal type
		// keep their order.
		while(i<shoparray.Length-1)
		{
			if(itemlist[itemtosell[shoparray[i+1]]].tipo<itemlist[itemtosell[shoparray[i]]].tipo)
			{
				sw=shoparray[i+1];
				shoparray[i+1] = shoparray[i];
				shoparray[i] = sw;
				if(i>0)
				i--;
			}
			else
			{
				i++;
			}
		}
		int typechecker=0;
		int checkerpos=0;
		// Runs one index past the end. When i equals the length it acts as a sentinel that closes
		// the last group, and the short-circuit test keeps itemlist from being read at that index.
		// A group also closes whenever tipo rises above typechecker.
		for(i = 0 ; i <= shoparray.Length; i++)
		{
			if(i == shoparray.Length || itemlist[itemtosell[shoparray[i]]].tipo>typechecker)
			{
				// Gnome sort on price, limited to the group just closed (positions checkerpos to
				// i-1). It never steps back before checkerpos, so earlier groups stay untouched.
				for(int k=checkerpos;k < i-1;)
				{
					if(itemlist[itemtosell[shoparray[k+1]]].price<itemlist[itemtosell[shoparray[k]]].price)
					{
						sw=shoparray[k+1];
						shoparray[k+1] = shoparray[k];
						shoparray[k] = sw;
						if(k>checkerpos)
						k--;
					}
					else
					{
						k++;
					}
				}
				// Starts the next group at i with that entry's type, unless i is the sentinel.
				if(i < shoparray.Length)
				typechecker=itemlist[itemtosell[shoparray[i]]].tipo;
				checkerpos=i;
			}
		}
	}
	/// <summary>
	/// Writes the nickname, appearance, toggles, money, volume, sensitivity and each inventory slot
	/// to PlayerPrefs, one key per value. Every key is prefixed with ZB_ and saveversion, and slots
	/// are stored under _invent followed by the slot index.
	/// </summary>
	public void save()
	{
		PlayerPrefs.SetString("ZB_"+saveversion+"_prefname",playernick);
		
		PlayerPrefs.SetInt("ZB_"+saveversion+"_my_beard",my_beard);
		PlayerPrefs.SetInt("ZB_"+saveversion+"_my_beardcolor",my_beardcolor);
		PlayerPrefs.SetInt("ZB_"+saveversion+"_my_skincolor",my_skincolor);
		PlayerPrefs.SetInt("ZB_"+saveversion+"_my_shirtcolor",my_shirtcolor);
		
		// Booleans are stored as 1 or 0 because PlayerPrefs holds only ints, floats and strings.
		if(autoaim)
		{
			PlayerPrefs.SetInt("ZB_"+saveversion+"_autoaim",1);
		}
		else
		{
			PlayerPrefs.SetInt("ZB_"+saveversion+"_autoaim",0);
		}
		if(autoreload)
		{
			PlayerPrefs.SetInt("ZB_"+saveversion+"_autoreload",1);
		}
		else
		{
			PlayerPrefs.SetInt("ZB_"+saveversion+"_autoreload",0);
		}
		PlayerPrefs.SetInt("ZB_"+saveversion+"_money",money);
		PlayerPrefs.SetFloat("ZB_"+saveversion+"_sound",audiovol);
		PlayerPrefs.SetFloat("ZB_"+saveversion+"_sense",mousesense);
		for(int i = 0 ; i < invent.Length ; i++)
		PlayerPrefs.SetInt("ZB_"+saveversion+"_invent"+i,invent[i]);
	}
	/// <summary>
	/// Reads back everything save writes, with a default per key when it is missing: nickname
	/// player, beard -1, colours 0, both toggles off, money 0, and sensitivity and volume 1.
	/// </summary>
	public void load()
	{
		playernick = PlayerPrefs.GetString("ZB_"+saveversion+"_prefname","player");
		
		my_beard = PlayerPrefs.GetInt("ZB_"+saveversion+"_my_beard",-1);
		my_beardcolor = PlayerPrefs.GetInt("ZB_"+saveversion+"_my_beardcolor",0);
		my_skincolor = PlayerPrefs.GetInt("ZB_"+saveversion+"_my_skincolor",0);
		my_shirtcolor = PlayerPrefs.GetInt("ZB_"+saveversion+"_my_shirtcolor",0);
		
		if(PlayerPrefs.GetInt("ZB_"+saveversion+"_autoaim",0)==0)
		{
			autoaim = false;
		}
		else
		{
			autoaim = true;
		}
		if(PlayerPrefs.GetInt("ZB_"+saveversion+"_autoreload",0)==0)
		{
			autoreload = false;
		}
		else
		{
			autoreload = true;
		}
		money = PlayerPrefs.GetInt("ZB_"+saveversion+"_money",0);
		// Reads as many slots as invent currently holds. A slot with no stored key becomes -1,
		// meaning empty.
		for(int i = 0 ; i < invent.Length ; i++)
		invent[i] = PlayerPrefs.GetInt("ZB_"+saveversion+"_invent"+i,-1);
		mousesense = PlayerPrefs.GetFloat("ZB_"+saveversion+"_sense",1);
		audiovol = PlayerPrefs.GetFloat("ZB_"+saveversion+"_sound",1);
		
	}
	
	/// <summary>
	/// Linear encoding paired with decript: divide by 5, then add 75. For example, 100 becomes 95,
	/// and decript(95) computes (95-75)*5 to give 100 again.
	/// </summary>
	public float cript(float number)
	{
		return number/5+75;
	}
	/// <summary>
	/// Undoes cript: subtract 75, then multiply by 5.
	/// </summary>
	public float decript(float number)
	{
		return (number-75)*5;
	}
	/// <summary>
	/// Sets the frame rate and background behaviour, keeps this object and the camera alive across
	/// LoadLevel calls, then initialises the profile. The order matters: the first-run save must
	/// come before load, so that inspector values such as money 100 are what load reads back
	/// instead of load's own defaults.
	/// </summary>
	public void Start(){
		// Caps rendering at 120 frames per second and keeps the game updating, networking
		// included, when the window loses focus.
		Application.targetFrameRate = 120;
		Application.runInBackground = true;
		// Both objects survive scene loads. The callbacks below depend on cam still existing after
		// LoadLevel, and they either parent it to the scene's observer or detach it.
		DontDestroyOnLoad(this.gameObject);
		DontDestroyOnLoad(cam.gameObject);
		screenlastx = Screen.width;
		screenlasty = Screen.height;
		porttostring = ""+porttoconec;
		
		// A missing _start key reads as 0, which marks the first run under this saveversion.
		juststarted = PlayerPrefs.GetInt("ZB_"+saveversion+"_start",0);
		if(juststarted==0)
		{
		PlayerPrefs.SetInt("ZB_"+saveversion+"_start",1);
			save();
		}
		load();
		// update_manequim needs the appearance indices that load has just restored, so it must
		// come after load.
		update_manequim();
		shopselected = -1;
		// Runs after shopselected is cleared, so it creates only the empty pivot and no item.
		update_gunshow();
	}
	/// <summary>
	/// Per-frame work: the delayed lightmap clear, the delayed preview rebuild, keeping the
	/// spawner's match data reference current, and spinning the shop preview.
	/// </summary>
	public void Update () {
		// Counts frames after a scene load while turnoff_LM stays set. On the tenth Update the
		// counter reaches 10 and is set to -1, so the clearing runs once per load.
		if((turnoffonter >= 0)&&(turnoff_LM))
		{
			turnoffonter++;
			if(turnoffonter>=10)
			{
				turnoffonter= -1;
				Renderer[] theLight = (Renderer[])FindObjectsOfType(typeof(Renderer));
				for(int i = 0;i<theLight.Length;i++)
				{
					// 255 is Unity's "no lightmap" index, so every renderer found loses its baked
					// lighting.
					theLight[i].lightmapIndex = 255;
				}
			}
		}
		// Only a counter already above 0 advances, so a value of 0 keeps the rebuild off.
		if(mane_up_cont > 0)
		{
			mane_up_cont++;
		}
		if(mane_up_cont>5)
		{
			update_manequim();
			update_gunshow();
			mane_up_cont = 0;
		}
		// Looks up the match data by name every frame, which picks up a copy that the network
		// creates later.
		if(GameObject.Find("matchdata(Clone)")!=null)
		matchdata =  GameObject.Find("matchdata(Clone)").transform;
		// Assumes the spawner carries sc_spawner. It receives whatever matchdata holds, which is
		// null until a copy exists.
		if(instedspawner != null)
		instedspawner.GetComponent<sc_spawner>().matchdata = matchdata;
		// The pivot spins at 50 degrees per second around world up while an item is shown.
		if(item_show != null)
		itempivo.Rotate(Vector3.up * Time.deltaTime * 50);
		
	}
	/// <summary>
	/// Substring test that ignores case, used to filter the server list. An empty find always
	/// matches and a longer find never does. Example: source "Alpha Base", find "BASE". Both are
	/// lowered, and at n = 6 the inner loop matches b, a, s, e and returns true when k reaches 3.
	/// </summary>
	public bool strstr(string source,string find)
	{
		if(find.Length>source.Length)
		return false;
		if(find.Length == 0)
		return true;
		source = source.ToLower();
		find = find.ToLower();
		// n stops at source.Length-find.Length, so n+k never runs past the end while k stays below
		// find.Length.
		for(int n = 0; n < source.Length-find.Length+1;  n++)
		{
			if(source[n+0]==find[0])
			{
				// Walks forward while characters agree and returns as soon as the last character
				// of find has matched. A mismatch drops back to the outer scan.
				for(int k = 0; source[n+k]==find[k]; k++)
				{
					if(k>=find.Length-1)
					{
						return true;
					}
				}
			}
		}
		return false;
	}
	/// <summary>
	/// Rebuilds the shop preview. It replaces the pivot and pushes it along a camera ray, then
	/// replaces the shown item and parents it to the pivot. Update spins the pivot, and the shared
	/// GUI frames switch the item on or off.
	/// </summary>
	public void update_gunshow()
	{
		if(itempivo != null)
		Destroy(itempivo.gameObject);
		itempivo = (Transform)Instantiate(itempivofab,this.transform.position,this.transform.rotation);
		Camera relativepos_cam = cam.GetComponent<Camera>();
		// The ray goes through a point 120 px from the left and 230 px below the top of the
		// screen, since screen-point y counts from the bottom.
		Ray push = relativepos_cam.ScreenPointToRay(new Vector3(120,Screen.height-230,1));
		// Depth grows with the screen diagonal. On 1920x1080 the diagonal is about 2203; divided
		// by 1000 and multiplied by 6, that puts the pivot about 13.2 units along the ray. Because
		// placement depends on screen size, resolution changes schedule a rebuild through
		// mane_up_cont.
		float divider = Vector2.Distance(new Vector2(0,0),new Vector2(Screen.height,Screen.width));
		divider/=1000;
		itempivo.position += push.direction*(divider*6);
		if(item_show != null)
		Destroy(item_show.gameObject);
		if(shopselected >= 0)
		{
			// Requires shopselected to be a valid itemlist index whose prefab is set.
			item_show = (Transform)Instantiate(itemlist[shopselected].prefab,this.transform.position,this.transform.rotation);
			item_show.parent = itempivo;
			item_show.localPosition = Vector3.zero;
			// An optional mostrador_ajuste component supplies a per-item position offset and
			// rotation. Without it, the item sits on the pivot with zero local rotation.
			if(item_show.GetComponent<mostrador_ajuste>() != null)
			{
				item_show.localPosition+=item_show.GetComponent<mostrador_ajuste>().posissao;
				item_show.localEulerAngles = item_show.GetComponent<mostrador_ajuste>().rotassao;
			}
			else
			{
				item_show.localEulerAngles = Vector3.zero;
			}
		}
	}
	/// <summary>
	/// Rebuilds the character preview from the stored appearance. It replaces the instance and
	/// places it like the item pivot, but 340 px below the top and at 5 rather than 6 per thousand
	/// of the diagonal. It then assigns skin and shirt materials and adds the beard. The colour and
	/// beard indices must lie inside the player prefab's arrays.
	/// </summary>
	public void update_manequim()
	{
		if(elmanequim != null)
		Destroy(elmanequim.gameObject);
		elmanequim = (Transform)Instantiate(manequimfab,this.transform.position,this.transform.rotation);
		Camera relativepos_cam = cam.GetComponent<Camera>();
		Ray push = relativepos_cam.ScreenPointToRay(new Vector3(120,Screen.height-340,1));
		float divider = Vector2.Distance(new Vector2(0,0),new Vector2(Screen.height,Screen.width));
		divider/=1000;
		elmanequim.position += push.direction*(divider*5);
		
		int cur_body_part;
		
		// Every renderer listed as skin gets the same material, so all those parts change
		// together.
		for(cur_body_part = 0; cur_body_part < elmanequim.GetComponent<sc_manequim>().skinpart.Length; cur_body_part++)
		elmanequim.GetComponent<sc_manequim>().skinpart[cur_body_part].renderer.material = playerprefab.GetComponent<sc_player>().skincolors[my_skincolor];
		
		for(cur_body_part = 0; cur_body_part < elmanequim.GetComponent<sc_manequim>().shirtpart.Length; cur_body_part++)
		elmanequim.GetComponent<sc_manequim>().shirtpart[cur_body_part].renderer.material = playerprefab.GetComponent<sc_player>().camisacolors[my_shirtcolor];
		
		// A value of -1 means no beard, so nothing is added.
		if(my_beard>=0)
		{
			// The beard is parented to the preview's beard anchor, moved onto it and given zero
			// local rotation, so it is destroyed along with the preview. Its sc_reference target
			// receives the hair colour material.
			Transform my_beard_instaciated = Instantiate(playerprefab.GetComponent<sc_player>().beardprefabs[my_beard]) as Transform;
			
			my_beard_instaciated.parent = elmanequim.GetComponent<sc_manequim>().bearpos;
			my_beard_instaciated.position = my_beard_instaciated.parent.position;
			my_beard_instaciated.localEulerAngles = Vector3.zero;
			my_beard_instaciated.GetComponent<sc_reference>().refer.renderer.material = playerprefab.GetComponent<sc_player>().haircolors[my_beardcolor];
		}
	}
	/// <summary>
	/// Runs after each LoadLevel and finishes what the menu started. It schedules the lightmap
	/// clear, saves, carries out a pending disconnect, then, depending on gamestate, sets up a host
	/// (3), starts a client connection (5) or rebuilds the menu preview.
	/// </summary>
	public void OnLevelWasLoaded() {
		if(turnoff_LM)
		turnoffonter = 0;
		// Every scene change saves the profile, including the moment a match scene opens.
		save();
		Transform spawner;
		int i = 0;
		if(disconecplease)
		{
			Network.Disconnect(200);
			disconecplease = false;
		}
		// Host path. The scene must contain an object named scenecontrol with sc_scenecontroller.
		// Its observer is levelled, and the persistent camera is parented to it with zero offset
		// and rotation.
		if(gamestate == 3)
		{
			scenecontroller = GameObject.Find("scenecontrol").transform;
			scenecontroller.GetComponent<sc_scenecontroller>().observator.eulerAngles=Vector3.zero;
			cam.parent = scenecontroller.GetComponent<sc_scenecontroller>().observator;
			cam.localPosition = Vector3.zero;
			cam.localEulerAngles = Vector3.zero;
			// The spawner is network-instantiated in group 0 and receives a copy of the player's
			// options, appearance, name and inventory. It also gets canspawn set here, which the
			// client path does not do.
			spawner = (Transform)Network.Instantiate(spawnerprefab,spawnerprefab.position,spawnerprefab.rotation, 0);
			instedspawner = spawner;
			spawner.GetComponent<sc_spawner>().enabled = true;
			spawner.GetComponent<sc_spawner>().mousesense = mousesense;
			spawner.GetComponent<sc_spawner>().autoreload = autoreload;
			spawner.GetComponent<sc_spawner>().autoaim = autoaim;
			spawner.GetComponent<sc_spawner>().my_beard = my_beard;
			spawner.GetComponent<sc_spawner>().my_shirtcolor = my_shirtcolor;
			spawner.GetComponent<sc_spawner>().my_skincolor = my_skincolor;
			spawner.GetComponent<sc_spawner>().my_beardcolor = my_beardcolor;
			for(i= 0; i < invent.Length; i++)
			spawner.GetComponent<sc_spawner>().inve[i] = invent[i];
			spawner.GetComponent<sc_spawner>().gamecontrol = transform;
			spawner.GetComponent<sc_spawner>().canspawn = true;
			spawner.GetComponent<sc_spawner>().playername = playernick;
			
			// The controller is local, while the match data is network-instantiated with senddata
			// on. The controller is then given both objects, and the spawner is registered with
			// it.
			matchcontroller = Instantiate(matchcontrollerprefab) as Transform;
			matchdata = Network.Instantiate(matchdataprefab,matchdataprefab.position,matchdataprefab.rotation, 0) as Transform;
			matchdata.GetComponent<sc_matchdata>().senddata = true;
			matchcontroller.GetComponent<sc_matchcontroller>().matchdata = matchdata;
			matchcontroller.GetComponent<sc_matchcontroller>().myspawner = instedspawner;
			matchcontroller.GetComponent<sc_matchcontroller>().gamecontrol = transform;
			matchcontroller.GetComponent<sc_matchcontroller>().addspawner(spawner.gameObject);
		}
		if(gamestate == 5)
		{
			scenecontroller = GameObject.Find("scenecontrol").transform;
			scenecontroller.GetComponent<sc_scenecontroller>().observator.eulerAngles=Vector3.zero;
			// Client path. The scene is already loaded when the connection to the current address
			// begins; the outcome arrives in OnConnectedToServer or OnFailedToConnect.
			Network.Connect(ipstoconec[trynow], porttoconec, the_password);
		}
		// Any other state is a menu scene, so only the character preview is rebuilt.
		if(gamestate != 5 && gamestate != 3)
		{
		update_manequim();
		}
	}
	/// <summary>
	/// Handles the link to the server ending. It frees the cursor, leaves a message for a connected
	/// client, and moves to state 8 unless state 12 is already showing. It then detaches the
	/// camera, resets it to the world origin and loads scene 2.
	/// </summary>
	public void OnDisconnectedFromServer(NetworkDisconnection info)
	{
		Screen.showCursor = true;
		Screen.lockCursor = false;
		if(gamestate ==3)
		{
		}
		// State 6 is a client that had connected, so losing the link wipes the match earnings and
		// sets the explanation text.
		if(gamestate == 6)
		{
			lastaccmoney = 0;
			errormsg = "Either you lost connection or the server shuted down";
		}
		if(gamestate != 12)
		gamestate = 8;
		cam.parent = null;
		cam.localPosition = Vector3.zero;
		cam.localEulerAngles = Vector3.zero;
		Application.LoadLevel(2);
	}

	/// <summary>
	/// Client side of a successful connection, acted on only in state 5. The spawner is
	/// network-instantiated with the same copied options as on the host, but without canspawn. The
	/// camera is parented to the observer found in OnLevelWasLoaded, and the state becomes 6.
	/// </summary>
	public void OnConnectedToServer()
	{
		Transform spawner;
		int i = 0;
		if(gamestate == 5)
		{
			spawner = (Transform)Network.Instantiate(spawnerprefab,spawnerprefab.position,spawnerprefab.rotation, 0);
			instedspawner = spawner;
			spawner.GetComponent<sc_spawner>().enabled = true;
			spawner.GetComponent<sc_spawner>().mousesense = mousesense;
			spawner.GetComponent<sc_spawner>().autoreload = autoreload;
			spawner.GetComponent<sc_spawner>().autoaim = autoaim;
			// matchdata may still be null here. Update later passes in the copy it finds.
			spawner.GetComponent<sc_spawner>().matchdata = matchdata;
			spawner.GetComponent<sc_spawner>().my_beard = my_beard;
			spawner.GetComponent<sc_spawner>().my_shirtcolor = my_shirtcolor;
			spawner.GetComponent<sc_spawner>().my_skincolor = my_skincolor;
			spawner.GetComponent<sc_spawner>().my_beardcolor = my_beardcolor;
			for(i= 0; i < invent.Length; i++)
			spawner.GetComponent<sc_spawner>().inve[i] = invent[i];
			spawner.GetComponent<sc_spawner>().gamecontrol = transform;
			spawner.GetComponent<sc_spawner>().playername = playernick;
			cam.parent = scenecontroller.GetComponent<sc_scenecontroller>().observator;
			cam.localPosition = Vector3.zero;
			cam.localEulerAngles = Vector3.zero;
			gamestate = 6;
		}
	}

	/// <summary>
	/// Handles a failed attempt. The camera is always detached and reset, and scene 2 loads unless
	/// this is a client with addresses left. Example with ipstotry 2: the first failure has trynow
	/// 0, not 1, so it connects to ipstoconec[1] without reloading; the second failure has trynow 1
	/// and ends in state 27 with a message.
	/// </summary>
	public void OnFailedToConnect(NetworkConnectionError error) {
		cam.parent = null;
		cam.localPosition = Vector3.zero;
		cam.localEulerAngles = Vector3.zero;
		if(gamestate != 5 || trynow==(ipstotry-1))
		Application.LoadLevel(2);
		// In state 3 the cursor is freed and the main menu state 0 follows.
		if(gamestate == 3)
		{
			Screen.lockCursor = false;
			Screen.showCursor = true;
			gamestate = 0;
		}
		if(gamestate == 5)
		{
			if(trynow==(ipstotry-1))
			{
				gamestate = 27;
				errormsg = "";
				// Maps known error codes to messages. Anything left unmatched keeps the empty
				// string and gets the generic text below.
				if(error == NetworkConnectionError.RSAPublicKeyMismatch)
				errormsg = "Worng RSA public key";
				if(error == NetworkConnectionError.InvalidPassword)
				errormsg = "Wrong password";
				if(error == NetworkConnectionError.ConnectionFailed)
				errormsg = "Internal problem";
				if(error == NetworkConnectionError.TooManyConnectedPlayers)
				errormsg = "Server is full";
				if(error == NetworkConnectionError.ConnectionBanned)
				errormsg = "You are banned";
				if(error == NetworkConnectionError.AlreadyConnectedToServer)
				errormsg = "Already connected";
				if(error == NetworkConnectionError.AlreadyConnectedToAnotherServer)
				errormsg = "Already connected to other";
				if(error == NetworkConnectionError.CreateSocketOrThreadFailure)
				errormsg = "Failed to create socket";
				if(error == NetworkConnectionError.IncorrectParameters)
				errormsg = "Incorrect function parameters, report that if possible";
				if(error == NetworkConnectionError.EmptyConnectTarget)
				errormsg = "Empty connection target";
				if(error == NetworkConnectionError.InternalDirectConnectFailed)
				errormsg = "Empty connection target";
				if(error == NetworkConnectionError.NATTargetNotConnected)
				errormsg = "NAT Target Not Connected";
				if(error == NetworkConnectionError.NATTargetConnectionLost)
				errormsg = "NAT Target Connection Lost";
				if(error == NetworkConnectionError.NATPunchthroughFailed)
				errormsg = "NAT Punchthrough Failed";
				
				if(errormsg == "")
				{
				errormsg = "Could not connect: Unknown Connection problem";
				}
			}
			else
			{
				// Advances to the next address and retries within the current scene, so
				// OnLevelWasLoaded does not run again.
				trynow++;
				Network.Connect(ipstoconec[trynow], porttoconec, the_password);
			}
		}
	}

	/// <summary>
	/// On the server, clears the buffered RPCs and destroys the network objects of a player who
	/// left, so later joiners do not receive them.
	/// </summary>
	public void OnPlayerDisconnected(NetworkPlayer player)
	{
        Network.RemoveRPCs(player);
        Network.DestroyPlayerObjects(player);
	}
	
	/// <summary>
	/// Immediate-mode GUI for every screen, called by Unity several times per frame. Each call
	/// resets shared state, draws the block whose number equals gamestate, then draws the frame
	/// chosen by sharedhud. A button that changes gamestate also lets any matching block further
	/// down draw in the same call, so the order of the blocks matters.
	/// </summary>
	public void OnGUI(){
		GUI.skin = guiskin;
		int i = 0;
		int pivv = 0;
		Vector3 def = Vector3.zero;
		// Volume is applied from audiovol on every call, so the sound slider takes effect at once.
		AudioListener.volume = audiovol;
		if(gamestate != 3 && gamestate != 6)
		skymaterial.SetFloat("_Blend",0);
		sharedhud = 0;
		// Horizontal centre of the area to the right of the logo strip. With a logo 500 px wide on
		// a 1280 px screen, the strip ends at 500*0.3+20 = 170, and the centre is 170 +
		// (1280-170)/2 = 725.
		int center_gui_Pos = (int)((menulogo.width*0.3f+20)+(Screen.width-(menulogo.width*0.3f+20))/2);
		// -1 is normalised to the main menu.
		if(gamestate == -1)
		gamestate = 0;
		
		//criar ou resetar nova conta
		if(gamestate == 29)
		{
			sharedhud = 1;
			GUI.skin = newgui_square;
			GUI.color = Color.red;
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)-25,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)+25,newhud[0].width,newhud[0].height),newhud[0]);
			
			// Confirming the reset empties slots 2 to 9, puts fixed item indices in slots 0 and 1,
			// clears money and appearance, then saves and rebuilds the preview before returning to
			// the main menu.
			if(GUI.Button(new Rect(center_gui_Pos-200,(Screen.height/2)-20,400,32),language[languageset].frase[110])){
				for(int reset = 2;reset<10;reset++)
				invent[reset] = -1;
				money = 0;
				invent[0] = 0;
				invent[1] = 8;
				
				my_beard = -1;
				my_beardcolor = 2;
				my_shirtcolor = 0;
				my_skincolor = 0;
				save();
				update_manequim();
				gamestate = 0;
			}
			if(GUI.Button(new Rect(center_gui_Pos-200,(Screen.height/2)+30,400,32),language[languageset].frase[3])){
				gamestate = 19;
			}
			
			
			GUI.color = Color.yellow;
			GUI.Label(new Rect(center_gui_Pos-200,(Screen.height/2)-70,400,32),"RESET");
		}
		
		//loja
		if(gamestate == 19)
		{
			sharedhud = 1;
			GUI.skin = newgui_square;
			GUI.color = Color.red;
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)-150,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)-50,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)-0,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)+50,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)+100,newhud[0].width,newhud[0].height),newhud[0]);
			// Entering the shop re-sorts the offers, preselects the first listed one in buy mode
			// and shows it. This requires shoparray to be non-empty.
			if(GUI.Button(new Rect(center_gui_Pos-200,(Screen.height/2)-145,400,32),language[languageset].frase[77])){
				gamestate = 21;
				sortby_type_price();
				shopselected = itemtosell[shoparray[0]];
				shoptype = 0;
				shoparrayselected = 0;
				update_gunshow();
			}
			if(GUI.Button(new Rect(center_gui_Pos-200,(Screen.height/2)-45,400,32),language[languageset].frase[79])){
				gamestate = 22;
			}
			if(GUI.Button(new Rect(center_gui_Pos-200,(Screen.height/2)+5,400,32),language[languageset].frase[80])){
				gamestate = 23;
				// Clears any drag left over from an earlier visit before the inventory screen
				// opens.
				onmouse = -1;
			}
			// RESET opens the confirmation screen 29 rather than resetting at once.
			if(GUI.Button(new Rect(center_gui_Pos-200,(Screen.height/2)+55,400,32),"RESET")){
				gamestate = 29;
			}
			if(GUI.Button(new Rect(center_gui_Pos-200,(Screen.height/2)+105,400,32),language[languageset].frase[3])){
				gamestate = 0;
			}
			
			GUI.color = Color.grey;
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)-100,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.Label(new Rect(center_gui_Pos-200,(Screen.height/2)-95,400,32),language[languageset].frase[78]);
		}
		//inventario
		if(gamestate == 23)
		{
			// Inventory screen with two columns of five slots: 0 to 4 on the left, 5 to 9 on the
			// right, each 96x33 px and 35 px apart vertically. Pressing on a slot starts a drag,
			// releasing on another slot swaps the two, and hovering without a drag shows the item
			// name.
			sharedhud = 1;
			GUI.skin = newgui_square;
			GUI.color = Color.red;
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)+100,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.color = Color.yellow;
			GUI.Label(new Rect(center_gui_Pos-200,(Screen.height/2)-170,400,32),language[languageset].frase[60]);
			int ccount;
			for(ccount = 0; ccount < 5; ccount++)
			{
				GUI.color = Color.white;
				Color quad2;
				// GUI coordinates count y from the top while Input.mousePosition counts from the
				// bottom, so y is flipped before hit-testing.
				def = Input.mousePosition;
				def.y = Screen.height - Input.mousePosition.y;
				if(new Rect(center_gui_Pos-110,(Screen.height/2)-120+35*ccount,96,33).Contains(def))
				{
					quad2 = GUI.color;
					quad2.a=0.2f;
					GUI.color=quad2;
					// GetKeyDown stays true for the whole frame, so every GUI call in that frame
					// records the same source slot.
					if(Input.GetKeyDown(KeyCode.Mouse0))
					onmouse = ccount;
					// A release over a different slot swaps the two values, empty or not.
					// Releasing over the source slot changes nothing.
					if((onmouse>=0)&&(Input.GetKeyUp(KeyCode.Mouse0))&&(onmouse != ccount))
					{
						pivv = invent[onmouse];
						invent[onmouse] = invent[ccount];
						invent[ccount] = pivv;
					}
					if((onmouse<0)&&(invent[ccount]>=0))
					{
						GUI.color = Color.yellow;
						GUI.Label(new Rect(center_gui_Pos-200,(Screen.height/2)+65,400,32), itemlist[invent[ccount]].nome);
					}
					
					GUI.color = Color.white;
					quad2 = GUI.color;
					quad2.a=0.2f;
					GUI.color=quad2;
				}
				else
				{
					quad2 = GUI.color;
					quad2.a=0.05f;
					GUI.color=quad2;
				}
				GUI.DrawTexture(new Rect(center_gui_Pos-110,(Screen.height/2)-120+35*ccount,96,33),SL_line);
					// The dragged slot's sprite is hidden here and drawn under the cursor at the
					// end instead.
					if((invent[ccount]>=0) && (onmouse != ccount))
					{
						GUI.color = Color.white;
						quad2 = GUI.color;
						quad2.a=1;
						GUI.color=quad2;
						GUI.DrawTexture(new Rect(center_gui_Pos-110,(Screen.height/2)-120+35*ccount,itemlist[invent[ccount]].sprite.width,itemlist[invent[ccount]].sprite.height),itemlist[invent[ccount]].sprite);
					}
			}
			for(;ccount<10;ccount++)
			{
				GUI.color = Color.white;
				Vector3 def2;
				def2 = Input.mousePosition;
				def2.y = Screen.height - Input.mousePosition.y;
				if(new Rect(center_gui_Pos+5,(Screen.height/2)-120+35*(ccount-5),96,33).Contains(def2))
				{
					Color quad2_2 = GUI.color;
					quad2_2.a=0.2f;
					GUI.color=quad2_2;
					if(Input.GetKeyDown(KeyCode.Mouse0))
					{
						onmouse = ccount;
					}
					if((onmouse>=0)&&(Input.GetKeyUp(KeyCode.Mouse0))&&(onmouse != ccount))
					{
						pivv = invent[onmouse];
						invent[onmouse] = invent[ccount];
						invent[ccount] = pivv;
					}
					if((onmouse<0)&&(invent[ccount]>=0))
					{
						GUI.color = Color.yellow;
						GUI.Label(new Rect(center_gui_Pos-200,(Screen.height/2)+65,400,32), itemlist[invent[ccount]].nome);
					}
					GUI.color = Color.white;
					Color quad2_4 = GUI.color;
					quad2_4.a=0.2f;
					GUI.color=quad2_4;
				}
				else
				{
					Color quad2_6 = GUI.color;
					quad2_6.a=0.05f;
					GUI.color=quad2_6;
				}
				GUI.DrawTexture(new Rect(center_gui_Pos+5,(Screen.height/2)-120+35*(ccount-5),96,33),SL_line);
					if((invent[ccount]>=0) && (onmouse != ccount))
					{
						GUI.color = Color.white;
						Color quad2_8 = GUI.color;
						quad2_8.a=1;
						GUI.color=quad2_8;
						GUI.DrawTexture(new Rect(center_gui_Pos+5,(Screen.height/2)-120+35*(ccount-5),itemlist[invent[ccount]].sprite.width,itemlist[invent[ccount]].sprite.height),itemlist[invent[ccount]].sprite);
					}
			}
			
				// After the loops ccount is 10 and onmouse is at most 9, so a release anywhere
				// ends the drag. Any swap for that release has already happened above in this
				// call.
				if((Input.GetKeyUp(KeyCode.Mouse0)) && (onmouse != ccount))
				onmouse = -1;
			GUI.color = Color.white;
			// Leaving saves, so a rearranged inventory persists.
			if(GUI.Button(new Rect(center_gui_Pos-200,(Screen.height/2)+105,400,32),language[languageset].frase[3])){
				save();
				gamestate = 19;
			}
			def = Input.mousePosition;
			def.y = Screen.height - Input.mousePosition.y;
			// Draws the dragged item 48 px left of and 16 px above the cursor. An empty source
			// slot draws nothing.
			if((onmouse >= 0)&&(invent[onmouse] >= 0))
			GUI.DrawTexture(new Rect(def.x-48,def.y-16,itemlist[invent[onmouse]].sprite.width,itemlist[invent[onmouse]].sprite.height),itemlist[invent[onmouse]].sprite);
		}
		//Profile
		if(gamestate == 22)
		{
			// Profile screen: a nickname field limited to 10 characters and four pickers that
			// cycle. Each arrow changes one index, wraps at the ends of the player prefab's array
			// and rebuilds the preview at once.
			sharedhud = 1;
			GUI.skin = newgui_square;
			GUI.color = Color.red;
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)-100,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)-50,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)-0,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)+50,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)+100,newhud[0].width,newhud[0].height),newhud[0]);
			playernick = GUI.TextField(new Rect(center_gui_Pos-50,(Screen.height/2)-142,200,30),playernick,10);
			GUI.Label(new Rect(center_gui_Pos-190,(Screen.height/2)-145,175,32),language[languageset].frase[96]);
			// Labels count from 1, so skin index 0 shows #1.
			GUI.Label(new Rect(center_gui_Pos-200,(Screen.height/2)-95,400,32),language[languageset].frase[94]+" #"+(my_skincolor+1));
			if(GUI.Button(new Rect(center_gui_Pos+160,(Screen.height/2)-95,30,32),">")){
				my_skincolor++;
				if(my_skincolor > playerprefab.GetComponent<sc_player>().skincolors.Length-1)
				my_skincolor = 0;
				update_manequim();
			}
			if(GUI.Button(new Rect(center_gui_Pos-190,(Screen.height/2)-95,30,32),"<")){
				my_skincolor--;
				if(my_skincolor < 0)
				my_skincolor = playerprefab.GetComponent<sc_player>().skincolors.Length-1;
				update_manequim();
			}
			// The beard label adds 2, so none (-1) shows #1 and beard prefab 0 shows #2.
			GUI.Label(new Rect(center_gui_Pos-200,(Screen.height/2)-45,400,32),language[languageset].frase[90]+" #"+(my_beard+2));
			if(GUI.Button(new Rect(center_gui_Pos+160,(Screen.height/2)-45,30,32),">")){
				my_beard++;
				// Beard values cycle from -1 to the last prefab index, so "none" is part of the
				// loop. Going past the end returns to -1, and going below -1 jumps to the last
				// prefab.
				if(my_beard > playerprefab.GetComponent<sc_player>().beardprefabs.Length-1)
				my_beard = -1;
				update_manequim();
			}
			if(GUI.Button(new Rect(center_gui_Pos-190,(Screen.height/2)-45,30,32),"<")){
				my_beard--;
				if(my_beard < -1)
				my_beard = playerprefab.GetComponent<sc_player>().beardprefabs.Length-1;
				update_manequim();
			}
			
			GUI.Label(new Rect(center_gui_Pos-200,(Screen.height/2)+5,400,32),language[languageset].frase[91]+" #"+(my_beardcolor+1));
			if(GUI.Button(new Rect(center_gui_Pos+160,(Screen.height/2)+5,30,32),">")){
				my_beardcolor++;
				if(my_beardcolor>playerprefab.GetComponent<sc_player>().haircolors.Length-1)
				my_beardcolor = 0;
				update_manequim();
			}
			if(GUI.Button(new Rect(center_gui_Pos-190,(Screen.height/2)+5,30,32),"<")){
				my_beardcolor--;
				if(my_beardcolor<0)
				my_beardcolor = playerprefab.GetComponent<sc_player>().haircolors.Length-1;
				update_manequim();
			}
			
			
			GUI.Label(new Rect(center_gui_Pos-200,(Screen.height/2)+55,400,32),language[languageset].frase[92]+" #"+(my_shirtcolor+1));
			if(GUI.Button(new Rect(center_gui_Pos+160,(Screen.height/2)+55,30,32),">")){
				my_shirtcolor++;
				if(my_shirtcolor>playerprefab.GetComponent<sc_player>().camisacolors.Length-1)
				my_shirtcolor = 0;
				update_manequim();
			}
			if(GUI.Button(new Rect(center_gui_Pos-190,(Screen.height/2)+55,30,32),"<")){
				my_shirtcolor--;
				if(my_shirtcolor<0)
				my_shirtcolor = playerprefab.GetComponent<sc_player>().camisacolors.Length-1;
				update_manequim();
			}
			// Leaving saves the new name and appearance.
			if(GUI.Button(new Rect(center_gui_Pos-200,(Screen.height/2)+105,400,32),language[languageset].frase[3])){
				save();
				gamestate = 19;
			}
		}
		//menu da loja
		if(gamestate == 21)
		{
			// Shop screen. Setting sharedhud to 2 swaps the character preview for the item preview
			// and draws the price sidebar. A list row selects an offer for buying, and an
			// inventory slot below selects an owned item for selling.
			sharedhud = 2;
			GUI.skin = newgui_square;
			GUI.color = Color.red;
			GUI.Box(new Rect(225,5,Screen.width-230,Screen.height-250),"");
			GUI.DrawTexture(new Rect(center_gui_Pos+20,Screen.height-200,newhud[2].width,newhud[2].height),newhud[2]);
			GUI.DrawTexture(new Rect(center_gui_Pos+20,Screen.height-100,newhud[2].width,newhud[2].height),newhud[2]);
			GUI.color = Color.gray;
			GUI.DrawTexture(new Rect(center_gui_Pos+20,Screen.height-150,newhud[2].width,newhud[2].height),newhud[2]);
			//button_buy
			GUI.Label(new Rect(center_gui_Pos+22,Screen.height-145,200,32),language[languageset].frase[89]);
			GUI.color = Color.white;
			if(GUI.Button(new Rect(center_gui_Pos+22,Screen.height-95,200,32),language[languageset].frase[3])){
				gamestate = 19;
			}
			if((shopselected >= 0)&&(shoparrayselected >= 0))
			{
				if((shoptype == 0) && (GUI.Button(new Rect(center_gui_Pos+22,Screen.height-195,200,32),language[languageset].frase[65])))
				{
					// Buying needs enough money and a free slot, and takes the first slot holding
					// a negative value. If every slot is full, i ends equal to invent.Length and
					// nothing changes, money included.
					if(money >= itemlist[shopselected].price)
					{
						for(i = 0; i < invent.Length; i ++)
						{
							if(invent[i] < 0)
							break;
						}
						if(i < invent.Length)
						{
							money -= itemlist[shopselected].price;
							invent[i] = shopselected;
							save();
							update_gunshow();
						}
					}
				}
				// Selling credits sellprice, empties the selected inventory slot and clears the
				// selection. Clicking an empty slot below sets shopselected to -1, which hides
				// this button.
				if((shoptype == 1) && (GUI.Button(new Rect(center_gui_Pos+22,Screen.height-195,200,32),language[languageset].frase[64])))
				{
					money += itemlist[shopselected].sellprice;
					invent[shoparrayselected] = -1;
					save();
					shopselected=-1;
					update_gunshow();
					shoptype=-1;
				}
			}
			
			//part 2
			GUI.skin = newgui_square2;
			GUI.color = Color.red;
			GUI.Box(new Rect(225,5,Screen.width-230,30),"");
			GUI.Box(new Rect(Screen.width-25,5,20,Screen.height-249),"");
			GUI.Box(new Rect(Screen.width-25,5,20,30),"");
			GUI.color = Color.white;
			Color quad4 = GUI.color;
			quad4.a=0.02f;
			GUI.color=quad4;
			GUI.DrawTexture(new Rect(center_gui_Pos-260,Screen.height-240,250,230),SL_line);
			GUI.skin = guiskinerr;
			Color quad6 = GUI.color;
			quad6.a=1;
			GUI.color=quad6;
			GUI.Label(new Rect(center_gui_Pos-255,Screen.height-240,250,30),language[languageset].frase[60]);
			i =0;
			pivv = 0;
			// Counts how many rows fit at the current offset: row i needs 79+40*i to be below
			// Screen.height-240. At 720 px high that allows i up to 10, so 11 rows; with 15
			// offers, pivv becomes 15-11 = 4, the largest offset. shopadicional is capped to pivv.
			while((i+shopadicional < shoparray.Length)&&(79+40*i < Screen.height-240))
			{
				pivv++;	
				i++;
			}
			pivv = shoparray.Length-pivv;
			if(shopadicional > pivv)
			shopadicional = pivv;
			GUI.color = Color.yellow;
			// The slider, and then the mouse wheel when the pointer is over the list, both change
			// the offset. The wheel result is clamped between 0 and pivv. MouseWheel must exist as
			// an axis name in the project's input settings.
			shopadicional = (int)GUI.VerticalSlider(new Rect(Screen.width-22,37, 20, Screen.height-249-40),shopadicional,0,pivv);
			def = Input.mousePosition;
			def.y = Screen.height - Input.mousePosition.y;
			if(new Rect(225,5,Screen.width-230,Screen.height-250).Contains(def))
			{
				shopadicional = (int)(shopadicional - Input.GetAxis("MouseWheel"));
				if(shopadicional > pivv)
				shopadicional = pivv;
				if(shopadicional < 0)
				shopadicional = 0;
			}
			GUI.color = Color.white;
			GUI.Label(new Rect(225,5, 300,30),language[languageset].frase[77]);
			i = 0;
			// Draws the visible offers, each row 40 px tall, with icon, name and price columns.
			// Clicking a row selects itemtosell[shoparray[row+offset]] in buy mode and stores its
			// shoparray position. The selected position is tinted yellow while buy mode lasts.
			while((i+shopadicional < shoparray.Length)&&(79+40*i < Screen.height-240))
			{
				Color quad8 = GUI.color;
				quad8.a=0.2f;
				GUI.color=quad8;
				GUI.DrawTexture(new Rect(350,33+40*i, 2, 37),SL_line);
				GUI.DrawTexture(new Rect(550,33+40*i, 2, 37),SL_line);
				GUI.DrawTexture(new Rect(730,33+40*i, 2, 37),SL_line);
				if(new Rect(225,34+40*i,Screen.width-260,35).Contains(def))
				{
					GUI.DrawTexture(new Rect(228,34+40*i,Screen.width-265,35),SL_line);
					if(Input.GetKeyDown(KeyCode.Mouse0))
					{
						shopselected = itemtosell[shoparray[i+shopadicional]];
						update_gunshow();
						shoptype=0;
						shoparrayselected = i+shopadicional;
					}
				}
				if((i+shopadicional==shoparrayselected)&&(shoptype==0))
				{
					GUI.color=Color.yellow;
					Color quad10 = GUI.color;
					quad10.a=0.2f;
					GUI.color=quad10;
					GUI.DrawTexture(new Rect(228,34+40*i,Screen.width-265,35),SL_line);
					GUI.color = Color.white;
				}
				Color quad12 = GUI.color;
				quad12.a=0.3f;
				GUI.color=quad12;
				GUI.DrawTexture(new Rect(230,70+40*i, Screen.width-300, 2),SL_line);
				Color quad14 = GUI.color;
				quad14.a=1;
				GUI.color=quad14;
				GUI.DrawTexture(new Rect(240,34+40*i, itemlist[itemtosell[shoparray[i+shopadicional]]].sprite.width, itemlist[itemtosell[shoparray[i+shopadicional]]].sprite.height),itemlist[itemtosell[shoparray[i+shopadicional]]].sprite);
				GUI.Label(new Rect(350,35+40*i, 200,30), itemlist[itemtosell[shoparray[i+shopadicional]]].nome);
				GUI.Label(new Rect(580,35+40*i, 100,30), itemlist[itemtosell[shoparray[i+shopadicional]]].price+" $");

				i++;
			}
			// Owned items: slots 0 to 4 at x center-250, slots 5 to 9 at center-125. Clicking a
			// slot puts the shop in sell mode for that slot, even when the slot is empty;
			// shopselected then becomes -1.
			for(i = 0; i < 5; i++)
			{
				GUI.color = Color.white;
				def = Input.mousePosition;
				def.y = Screen.height - Input.mousePosition.y;
				if(new Rect(center_gui_Pos-250,Screen.height-200+35*i,96,33).Contains(def))
				{
					Color quad16 = GUI.color;
					quad16.a=0.2f;
					GUI.color=quad16;
					if(Input.GetKeyDown(KeyCode.Mouse0))
					{
						shopselected = invent[i];
						shoparrayselected = i;
						update_gunshow();
						shoptype=1;
					}
				}
				else
				{
					Color quad18 = GUI.color;
					quad18.a=0.05f;
					GUI.color=quad18;
				}
				if((shoptype==1)&&(shoparrayselected==i))
				{
					GUI.color = Color.yellow;
					Color quad20 = GUI.color;
					quad20.a=0.2f;
					GUI.color=quad20;
				}
				GUI.DrawTexture(new Rect(center_gui_Pos-250,Screen.height-200+35*i,96,33),SL_line);
					if(invent[i]>=0)
					{
						GUI.color = Color.white;
						Color quad22 = GUI.color;
						quad22.a=1;
						GUI.color=quad22;
						GUI.DrawTexture(new Rect(center_gui_Pos-250,Screen.height-200+35*i,itemlist[invent[i]].sprite.width,itemlist[invent[i]].sprite.height),itemlist[invent[i]].sprite);
					}
			}
			for(;i<10;i++)
			{
				GUI.color = Color.white;
				def = Input.mousePosition;
				def.y = Screen.height - Input.mousePosition.y;
				if(new Rect(center_gui_Pos-125,Screen.height-200+35*(i-5),96,33).Contains(def))
				{
					Color quad24 = GUI.color;
					quad24.a=0.2f;
					GUI.color=quad24;
					if(Input.GetKeyDown(KeyCode.Mouse0))
					{
						shopselected = invent[i];
						shoparrayselected = i;
						update_gunshow();
						shoptype=1;
					}
				}
				else
				{
					Color quad26 = GUI.color;
					quad26.a=0.05f;
					GUI.color=quad26;
				}
				if((shoptype==1)&&(shoparrayselected==i))
				{
					GUI.color = Color.yellow;
					Color quad28 = GUI.color;
					quad28.a=0.2f;
					GUI.color=quad28;
				}
				GUI.DrawTexture(new Rect(center_gui_Pos-125,Screen.height-200+35*(i-5),96,33),SL_line);
					if(invent[i]>=0)
					{
						GUI.color = Color.white;
						Color quad30 = GUI.color;
						quad30.a=1;
						GUI.color=quad30;
						GUI.DrawTexture(new Rect(center_gui_Pos-125,Screen.height-200+35*(i-5),itemlist[invent[i]].sprite.width,itemlist[invent[i]].sprite.height),itemlist[invent[i]].sprite);
					}
				
			}
		}
		//mod de graficos
		if(gamestate == 20)
		{
			// Graphics screen. The resolution slider and the V-Sync, anti-alias and texture
			// buttons only edit the pretend_ values, and nothing changes until the apply button.
			// Opening the screen from state 9 fills these values from the current settings.
			sharedhud = 1;
			GUI.skin = newgui_square;
			GUI.color = Color.red;
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)-200,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[1].width/2-30,(Screen.height/2)-160,newhud[1].width+60,newhud[1].height),newhud[1]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)-120,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)-70,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)-20,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)+30,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)+100,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)+150,newhud[0].width,newhud[0].height),newhud[0]);
			// Toggles whether the next scene load clears lightmaps.
			if(turnoff_LM)
			{
			if(GUI.Button(new Rect(center_gui_Pos-200,(Screen.height/2)+35,400,32),language[languageset].frase[112]))
			turnoff_LM = false;
			}
			else
			if(GUI.Button(new Rect(center_gui_Pos-200,(Screen.height/2)+35,400,32),language[languageset].frase[111]))
			turnoff_LM = true;
			GUI.Label(new Rect(center_gui_Pos-200,(Screen.height/2)-195,400,32),language[languageset].frase[83]+" "+Screen.resolutions[pretend_resolution].width+"x"+Screen.resolutions[pretend_resolution].height+" "+Screen.resolutions[pretend_resolution].refreshRate+" Hz");
			// The slider returns a float, which is truncated to a resolution index from 0 to the
			// last entry.
			pretend_resolution = (int)GUI.HorizontalSlider(new Rect(center_gui_Pos-230,(Screen.height/2)-150, 460,10),pretend_resolution,0,Screen.resolutions.Length-1);
			string pretend_vsync_str = null;
			if(pretend_vsync == 0)
			pretend_vsync_str = language[languageset].frase[85];
			else
			pretend_vsync_str = "x"+pretend_vsync;
			if(GUI.Button(new Rect(center_gui_Pos-200,(Screen.height/2)-115,400,32),"V-Sync "+pretend_vsync_str)){
				// V-Sync cycles 0, 1, 2, then back to 0.
				pretend_vsync ++;
				if(pretend_vsync >2)
				pretend_vsync = 0;
			}
			
			if(pretend_antialias == 0)
			pretend_vsync_str = language[languageset].frase[85];
			else
			pretend_vsync_str = "x"+pretend_antialias;
			if(GUI.Button(new Rect(center_gui_Pos-200,(Screen.height/2)-65,400,32),"Anti-Alias "+pretend_vsync_str)){
				// Anti-alias cycles 0, 2, 4, 8, then back to 0. Doubling 8 gives 16, which the
				// check turns into 0.
				if(pretend_antialias == 0)
				pretend_antialias = 2;
				else
				pretend_antialias*=2;
				if(pretend_antialias >8)
				pretend_antialias = 0;
			}
			
			// Picks the label text for texture level 0, 1 or 2.
			if(pretend_texture == 0)
			i = 86;
			if(pretend_texture == 1)
			i = 87;
			if(pretend_texture == 2)
			i = 88;
			if(GUI.Button(new Rect(center_gui_Pos-200,(Screen.height/2)-15,400,32),language[languageset].frase[82]+" = "+language[languageset].frase[i])){
				pretend_texture ++;
				if(pretend_texture >2)
				pretend_texture = 0;
			}
			// Applies the pending values while keeping the current fullscreen mode, then schedules
			// a preview rebuild because preview placement depends on screen size.
			if(GUI.Button(new Rect(center_gui_Pos-200,(Screen.height/2)+105,400,32),language[languageset].frase[84])){
				QualitySettings.antiAliasing = pretend_antialias;
				QualitySettings.masterTextureLimit = pretend_texture;
				QualitySettings.vSyncCount = pretend_vsync;
				Screen.SetResolution(Screen.resolutions[pretend_resolution].width, Screen.resolutions[pretend_resolution].height, Screen.fullScreen, Screen.resolutions[pretend_resolution].refreshRate);
				mane_up_cont = 1;
			}
			if(GUI.Button(new Rect(center_gui_Pos-200,(Screen.height/2)+155,400,32),language[languageset].frase[3])){
				gamestate = 9;
			}
		}
		
		//escolha de jogo
		if (gamestate == 24) {
		sharedhud = 1;
			GUI.skin = newgui_square;
			GUI.color = Color.red;
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)-100,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)-50,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)-0,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)+50,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)+100,newhud[0].width,newhud[0].height),newhud[0]);
				// Hosts a game allowing 1 connection on port 50123, without NAT and without
				// listing, then opens scene 1 in state 3 so that OnLevelWasLoaded sets up the
				// host.
				if(GUI.Button(new Rect(center_gui_Pos-200,(Screen.height/2)-95,400,32),language[languageset].frase[99])){
					iamserver = true;
					Network.InitializeSecurity();
					Network.InitializeServer(1,50123, false);
					gamestate = 3;
					Application.LoadLevel(1);
				}
				if(GUI.Button(new Rect(center_gui_Pos-200,(Screen.height/2)-45,400,32),language[languageset].frase[97])){
					gamestate = 25;
				}
				// Opening the browser clears the cached host list and asks the master server for
				// games of this build only, since the game type string includes buildversion. The
				// answer arrives later and is polled in state 26.
				if(GUI.Button(new Rect(center_gui_Pos-200,(Screen.height/2)+5,400,32),language[languageset].frase[98])){
					MasterServer.ClearHostList();
					MasterServer.RequestHostList(("Zumbiblocks "+buildversion));
					server_select = -1;
					gamestate = 26;
				}
				if(GUI.Button(new Rect(center_gui_Pos-200,(Screen.height/2)+55,400,32),language[languageset].frase[107])){
					gamestate = 27;
				}
				if(GUI.Button(new Rect(center_gui_Pos-200,(Screen.height/2)+105,400,32),language[languageset].frase[3])){
					gamestate = 0;
				}
		}
		
		//criador de jogo
		if(gamestate == 28)
		{
		// Password prompt for a protected server chosen in the browser. The address list and port
		// were already set there.
		sharedhud = 1;
			GUI.skin = newgui_square;
			GUI.color = Color.red;
			GUI.Label(new Rect(center_gui_Pos-200,(Screen.height/2)-85,400,32),language[languageset].frase[109]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)-50,newhud[2].width,newhud[2].height),newhud[2]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)-0,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)+50,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.Label(new Rect(center_gui_Pos-170,(Screen.height/2)-45,100,32),"Password");
			the_password = GUI.TextField(new Rect(center_gui_Pos,(Screen.height/2)-45,200,30),the_password,10);
			// Joins with the typed password: state 5 and scene 1, after which OnLevelWasLoaded
			// calls Network.Connect.
			if(GUI.Button(new Rect(center_gui_Pos-200,(Screen.height/2)+5,400,32),language[languageset].frase[108])){
				gamestate = 5;
				iamserver = false;
				Application.LoadLevel(1);
			}
			// Back requests the host list again and clears the selection.
			if(GUI.Button(new Rect(center_gui_Pos-200,(Screen.height/2)+55,400,32),language[languageset].frase[3])){
				MasterServer.ClearHostList();
				MasterServer.RequestHostList(("Zumbiblocks "+buildversion));
				server_select = -1;
				gamestate = 26;
			}
		}
		
		//escolha de server
		if (gamestate == 26) {
			// Server browser. It lists the polled hosts with a name filter and a refresh icon, and
			// the join button stays grey until a row is selected.
			sharedhud = 1;
			GUI.skin = newgui_square;
			GUI.color = Color.red;
			GUI.Box(new Rect(225,5,Screen.width-230,Screen.height-250),"");
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height-80),newhud[0].width,newhud[0].height),newhud[0]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height-130),newhud[0].width,newhud[0].height),newhud[0]);
			if(server_select < 0)
			{
				GUI.color = Color.gray;
				GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height-180),newhud[0].width,newhud[0].height),newhud[0]);
				GUI.Label(new Rect(center_gui_Pos-100,(Screen.height-175),200,32),language[languageset].frase[108]);
			}
			else
			{
				GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height-180),newhud[0].width,newhud[0].height),newhud[0]);
				GUI.color = Color.white;
				if(GUI.Button(new Rect(center_gui_Pos-100,(Screen.height-175),200,32),language[languageset].frase[108])){
					// Copies every address the host registered, so OnFailedToConnect can try each
					// in turn, starting at index 0.
					ipstoconec = hostData[server_select].ip;
					trynow = 0;
					ipstotry = ipstoconec.Length;
					porttoconec = hostData[server_select].port;
					porttostring = ""+porttoconec;
					// Protected hosts go to the password prompt first. Others connect straight
					// away with the password field as it currently stands.
					if(hostData[server_select].passwordProtected)
					gamestate = 28;
					else
					{
						gamestate = 5;
						iamserver = false;
						Application.LoadLevel(1);
					}
				}
			}
			GUI.color = Color.white;
			searching_server = GUI.TextField(new Rect(center_gui_Pos-195,(Screen.height-225),250,30),searching_server,10);
			GUI.DrawTexture(new Rect(center_gui_Pos+70,(Screen.height-230),searchsign.width,searchsign.height),searchsign);
			GUI.color = Color.yellow;
			def = Input.mousePosition;
			def.y = Screen.height - Input.mousePosition.y;
			// The refresh icon is hit-tested by hand. Pressing over it clears the list, requests
			// it again and drops the selection.
			if(new Rect(center_gui_Pos+140,(Screen.height-230),ref_sign.width,ref_sign.height).Contains(def))
			{
				GUI.color = Color.green;
				if(Input.GetKeyDown(KeyCode.Mouse0))
				{
				MasterServer.ClearHostList();
					MasterServer.RequestHostList(("Zumbiblocks "+buildversion));
					server_select = -1;
				}
			}
			GUI.DrawTexture(new Rect(center_gui_Pos+140,(Screen.height-230),ref_sign.width,ref_sign.height),ref_sign);
			
			GUI.skin = newgui_square2;
			GUI.color = Color.red;
			GUI.Box(new Rect(225,5,Screen.width-230,30),"");
			GUI.Box(new Rect(Screen.width-25,5,20,Screen.height-249),"");
			GUI.Box(new Rect(Screen.width-25,5,20,30),"");
			GUI.skin = newgui_square2;
			GUI.color = Color.white;
			Color quad32 = GUI.color;
			quad32.a=0.2f;
			GUI.color=quad32;
			GUI.DrawTexture(new Rect(270,10,1,20),SL_line);
			GUI.DrawTexture(new Rect(Screen.width-110,10,1,20),SL_line);
			GUI.DrawTexture(new Rect(Screen.width-48,10,1,20),SL_line);
			GUI.skin = newgui_square3;
			GUI.color = Color.white;
			GUI.Label(new Rect(275,10,90,19),language[languageset].frase[100]);
			GUI.Label(new Rect(225,10,50,19),"#");
			// PollHostList returns the cached answer, and the list stays empty until one arrives.
			if(MasterServer.PollHostList().Length != 0)
			{
				hostData = MasterServer.PollHostList();
				int solength = hostData.Length;
				i = 0;
				// Counts the 20 px rows that fit below the header, to size the scroll range.
				while((35+20*i+20 < Screen.height-250))
				{
					i++;
				}
				
				listmaxroll = MasterServer.PollHostList().Length - i;
				if(listmaxroll<0)
				listmaxroll = 0;
				GUI.skin = newgui_square;
				if(listmaxroll>0)
				listinicio = (int)GUI.VerticalSlider(new Rect(Screen.width-22,37, 20, Screen.height-249-40),listinicio,0,listmaxroll);
				pivv = listinicio;
				i = 0;
				// Walks the hosts from the scroll position. i counts only rows actually drawn, so
				// hosts hidden by the filter take no space. Rows stop being drawn once they would
				// pass the bottom, but the loop still runs to the end.
				for(; pivv < solength; pivv ++)
				{
					if((35+20*i+30 < Screen.height-250) && (strstr(hostData[pivv].gameName,searching_server)))
					{
						GUI.skin = newgui_square2;
						if(server_select == pivv)
						{
							GUI.color = Color.yellow;
							Color quad34 = GUI.color;
							quad34.a=0.2f;
							GUI.color=quad34;
							GUI.DrawTexture(new Rect(228,37+20*i, Screen.width-255,17),SL_line);
						}
						GUI.color = Color.white;
						Color quad36 = GUI.color;
						quad36.a=0.2f;
						GUI.color=quad36;
						GUI.DrawTexture(new Rect(228,55+20*i, Screen.width-255,1),SL_line);
						GUI.DrawTexture(new Rect(270,35+20*i, 1,20),SL_line);
						GUI.DrawTexture(new Rect(Screen.width-110,35+20*i,1,20),SL_line);
						GUI.DrawTexture(new Rect(Screen.width-48,35+20*i,1,20),SL_line);
						Color quad38 = GUI.color;
						quad38.a=1;
						GUI.color=quad38;
						if(hostData[pivv].passwordProtected)
						GUI.DrawTexture(new Rect(Screen.width-43,37+20*i,13,16),lockicon);
						GUI.color = Color.white;
						def = Input.mousePosition;
						def.y = Screen.height - Input.mousePosition.y;
						GUI.skin = newgui_square3;
						GUI.Label(new Rect(230,35+20*i,40,19),pivv.ToString());
						// The player count is always shown out of 16, the connection limit used
						// when hosting from states 2 and 25.
						GUI.Label(new Rect(Screen.width-123,35+20*i,90,19),hostData[pivv].connectedPlayers+"/16");
						GUI.skin = newgui_square2;
						if(GUI.Button(new Rect(275,35+20*i,400,19),hostData[pivv].gameName))
						{
							server_select = pivv;
						}
						i++;
					}
				}
			}
			GUI.skin = newgui_square;
			GUI.color = Color.white;
			if(GUI.Button(new Rect(center_gui_Pos-100,(Screen.height-125),200,32),language[languageset].frase[107])){
				gamestate = 27;
			}
			if(GUI.Button(new Rect(center_gui_Pos-100,(Screen.height-75),200,32),language[languageset].frase[3])){
				gamestate = 24;
			}
		}
		
		//confirmar criação de jogo
		if (gamestate == 27) {
			sharedhud = 1;
			GUI.skin = newgui_square;
			GUI.color = Color.red;
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)-100,newhud[2].width,newhud[2].height),newhud[2]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)-50,newhud[2].width,newhud[2].height),newhud[2]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)+0,newhud[2].width,newhud[2].height),newhud[2]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)+50,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)+100,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.Label(new Rect(center_gui_Pos-170,(Screen.height/2)-95,100,32),"Ip");
			GUI.Label(new Rect(center_gui_Pos-170,(Screen.height/2)-45,100,32),"Port");
			GUI.Label(new Rect(center_gui_Pos-170,(Screen.height/2)+5,100,32),"Password");
			// Only the first address is edited here, up to 15 characters.
			ipstoconec[0] = GUI.TextField(new Rect(center_gui_Pos,(Screen.height/2)-95,200,30),ipstoconec[0],15);
			porttostring = GUI.TextField(new Rect(center_gui_Pos,(Screen.height/2)-45,200,30),porttostring,5);
			// A failed parse leaves porttoconec at 0, and 0 becomes 25678. Empty or non-numeric
			// text therefore still yields a port, while the text itself stays unchanged.
			if(int.TryParse(porttostring, out porttoconec)) {porttoconec = int.Parse(porttostring);}
			if(porttoconec == 0)
			porttoconec = 25678;
			the_password = GUI.TextField(new Rect(center_gui_Pos,(Screen.height/2)+5,200,30),the_password,10);
			GUI.color = Color.white;
			// Direct join tries exactly one address.
			if(GUI.Button(new Rect(center_gui_Pos-100,(Screen.height/2)+55,200,32),language[languageset].frase[108])){
				gamestate = 5;
				iamserver = false;
				trynow = 0;
				ipstotry = 1;
				Application.LoadLevel(1);
			}
			if(GUI.Button(new Rect(center_gui_Pos-100,(Screen.height/2)+105,200,32),language[languageset].frase[3])){
				gamestate = 24;
			}
		}
		
		//criação de jogo
		if (gamestate == 25) {
			// Server creation screen: name, port, password, and the listing and NAT toggles.
			sharedhud = 1;
			GUI.skin = newgui_square;
			GUI.color = Color.red;
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)-200,newhud[2].width,newhud[2].height),newhud[2]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)-150,newhud[2].width,newhud[2].height),newhud[2]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)-100,newhud[2].width,newhud[2].height),newhud[2]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)-50,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)-0,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)+100,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)+150,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.Label(new Rect(center_gui_Pos-newhud[0].width/2+5,(Screen.height/2)-195,200,32),language[languageset].frase[100]);
			S_name = GUI.TextField(new Rect(center_gui_Pos,(Screen.height/2)-190,200,30),S_name,10);
			GUI.Label(new Rect(center_gui_Pos-newhud[0].width/2+5,(Screen.height/2)-145,200,32),"Port");
			porttostring = GUI.TextField(new Rect(center_gui_Pos,(Screen.height/2)-140,200,30),porttostring,5);
			if(int.TryParse(porttostring, out porttoconec)) {porttoconec = int.Parse(porttostring);}
			if(porttoconec == 0)
			porttoconec = 25678;
			GUI.Label(new Rect(center_gui_Pos-newhud[0].width/2+5,(Screen.height/2)-95,200,32),"Password");
			// Edits Network.incomingPassword directly; this is the password clients must send when
			// connecting to this host.
			Network.incomingPassword = GUI.TextField(new Rect(center_gui_Pos,(Screen.height/2)-95,200,30),Network.incomingPassword,10);
			if(saveinlist)
			{
				if(GUI.Button(new Rect(center_gui_Pos-200,(Screen.height/2)-45,400,32),language[languageset].frase[101])){
					saveinlist = false;
				}
			}
			else
			{
				if(GUI.Button(new Rect(center_gui_Pos-200,(Screen.height/2)-45,400,32),language[languageset].frase[102])){
					saveinlist = true;
				}
			}
			if(usarNat)
			{
				if(GUI.Button(new Rect(center_gui_Pos-200,(Screen.height/2)+5,400,32),language[languageset].frase[103])){
					usarNat = false;
				}
			}
			else
			{
				if(GUI.Button(new Rect(center_gui_Pos-200,(Screen.height/2)+5,400,32),language[languageset].frase[104])){
					usarNat = true;
				}
			}
			if(GUI.Button(new Rect(center_gui_Pos-200,(Screen.height/2)+105,400,32),language[languageset].frase[105])){
				// A name under four characters only raises the warning. Otherwise the server
				// allows 16 connections on the chosen port with the chosen NAT setting, registers
				// under the build's game type when listing is on, and loads scene 1 in state 3.
				if(S_name.Length<4)
				tooshort_s_name=true;
				else
				{
				tooshort_s_name=false;
					iamserver = true;
					Network.InitializeSecurity();
					Network.InitializeServer(16,porttoconec, usarNat);
					if(saveinlist)
					MasterServer.RegisterHost(("Zumbiblocks "+buildversion), S_name, "Standart game");
					gamestate = 3;
					Application.LoadLevel(1);
				}
			}
			if(tooshort_s_name)
			GUI.Label(new Rect(center_gui_Pos-200,(Screen.height/2)+220,400,32),language[languageset].frase[106]);
			if(GUI.Button(new Rect(center_gui_Pos-200,(Screen.height/2)+155,400,32),language[languageset].frase[3])){
				gamestate = 24;
			}

		}
		
		//menu principal interactivo
		if(gamestate == 0){
		sharedhud = 1;
			GUI.skin = newgui_square;
			GUI.color = Color.red;
			
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)-100,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)-50,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)-0,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)+100,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.color = Color.white;
			if(GUI.Button(new Rect(center_gui_Pos-200,(Screen.height/2)-95,400,32),language[languageset].frase[1])){
				gamestate = 24;
			}
			if(GUI.Button(new Rect(center_gui_Pos-200,(Screen.height/2)-45,400,32),language[languageset].frase[76])){
				gamestate = 19;
			}
			if(GUI.Button(new Rect(center_gui_Pos-200,(Screen.height/2)+5,400,32),language[languageset].frase[2])){
				gamestate = 9;
			}	
			// Quit calls Application.Quit and also asks the hosting web page to close its window,
			// for builds running in a browser.
			if(GUI.Button(new Rect(center_gui_Pos-200,(Screen.height/2)+105,400,32),language[languageset].frase[4])){
				Application.Quit();
				Application.ExternalEval("window.close()");
			}
			GUI.color = Color.gray;
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)+50,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.Label(new Rect(center_gui_Pos-200,(Screen.height/2)+55,400,32),language[languageset].frase[75]);
		}
		//lista de servers
		if (gamestate == 13) {
			// List-style server screen: a refresh button, a scrollable list of hosts and an info
			// pane for the hovered host. Picking a host stores its addresses and port and moves to
			// the join prompt, state 14.
			if(GUI.Button(new Rect(Screen.width/2 - 200, Screen.height/2 - 35, 400, 32),language[languageset].frase[49])){
				MasterServer.ClearHostList();
				MasterServer.RequestHostList(("Zumbiblocks "+buildversion));
			}
			if(MasterServer.PollHostList().Length != 0)
			{
				hostData = MasterServer.PollHostList();
				int solength = hostData.Length;
				i = 0;
				// Counts the 30 px rows that fit between the screen middle and 60 px above the
				// bottom.
				while((Screen.height/2+-5+30*i+30 < Screen.height-60))
				{
					i++;
				}
				
				listmaxroll = MasterServer.PollHostList().Length - i;
				if(listmaxroll<0)
				listmaxroll = 0;
				GUI.skin = guiskin;
				if(listmaxroll>0)
				listinicio = (int)GUI.VerticalSlider(new Rect(Screen.width/2-15,Screen.height/2+5, 15, Screen.height-70-(Screen.height/2+5)),listinicio,0,listmaxroll);
				GUI.skin = guiSlist;
				pivv = listinicio;
				i = 0;
				for(; pivv < solength; pivv ++)
				{
					if(Screen.height/2+-5+30*i+30 < Screen.height-60)
					{
					if(hostData[pivv].passwordProtected)
					GUI.DrawTexture(new Rect(Screen.width/2-35, Screen.height/2+30*i,13,16),lockicon);
					GUI.color = Color.white;
					def = Input.mousePosition;
					def.y = Screen.height - Input.mousePosition.y;
						if(new Rect(Screen.width/2 - 435, Screen.height/2+-5+30*i, 400, 25).Contains(def))
						{
							GUI.Label(new Rect(Screen.width/2 + 10, Screen.height/2+15, 150, 25),""+hostData[pivv].connectedPlayers+"/"+(hostData[pivv].playerLimit-1)+language[languageset].frase[50]);
							GUI.Label(new Rect(Screen.width/2 + 10, Screen.height/2+35, 200, 25),hostData[pivv].ip[0]+":"+hostData[pivv].port);
							GUI.Label(new Rect(Screen.width/2 + 10, Screen.height/2+55, 300, 25),hostData[pivv].gameType);
							GUI.Label(new Rect(Screen.width/2 + 10, Screen.height/2+75, 300, 25),hostData[pivv].comment);
						}
						if(GUI.Button(new Rect(Screen.width/2 - 435,Screen.height/2+-5+30*i, 400, 25),hostData[pivv].gameName))
						{
							GUI.color = Color.white;
							ipstoconec = hostData[pivv].ip;
							trynow = 0;
							ipstotry = ipstoconec.Length;
							porttoconec = hostData[pivv].port;
							porttostring = ""+porttoconec;
							gamestate = 14;
							// Setting pivv to solength ends the loop once a host is picked.
							pivv = solength;
						}
					}
				i++;
				}
			}
			GUI.DrawTexture(new Rect(Screen.width/2, Screen.height/2+5, 1, Screen.height-60- (Screen.height/2+15)),SL_line);
			GUI.skin = guiskinerr;
			GUI.Label(new Rect(Screen.width/2 + 10, Screen.height/2+-10, 100, 25),"Info");
			GUI.skin = guiskin;
			if(GUI.Button(new Rect(Screen.width/2 - 200, Screen.height - 60, 400, 32),language[languageset].frase[3])){
				gamestate = 1;
			}
		}
		//join por lista
		if (gamestate == 14) {
			// Join prompt after a list pick: nickname and password, then state 5 and scene 1.
			GUI.Label(new Rect(Screen.width/2 - 200, Screen.height/2-35, 400, 40),language[languageset].frase[8]);
			playernick = GUI.TextField(new Rect(Screen.width/2 - 150,Screen.height/2-0, 300, 33),playernick,10);
			GUI.Label(new Rect(Screen.width/2 - 200, Screen.height/2+45-2, 100, 40),"Pass");
			the_password = GUI.TextField(new Rect(Screen.width/2 - 100,Screen.height/2+45,300,35),the_password,19);
			if(GUI.Button(new Rect(Screen.width/2 - 200, Screen.height/2+120, 400, 32),language[languageset].frase[3])){
				gamestate = 1;
			}
			if(GUI.Button(new Rect(Screen.width/2 - 200, Screen.height/2+85, 400, 32),language[languageset].frase[10])){
				gamestate = 5;
				iamserver = false;
				Application.LoadLevel(1);
			}
		}
		//escolha de lados
		if(gamestate == 1){
			if(GUI.Button(new Rect(Screen.width/2 - 200, Screen.height/2 - 35, 400, 32),language[languageset].frase[5])){
				gamestate = 2;
			}
					// The click result is combined with !sp, so the list button is drawn but
					// ignored while single-player is on.
					if(GUI.Button(new Rect(Screen.width/2 - 200, Screen.height/2 - 0, 400, 32),language[languageset].frase[48])&&(!sp)){
					MasterServer.ClearHostList();
					MasterServer.RequestHostList(("Zumbiblocks "+buildversion));
					gamestate = 13;
				}
			if(GUI.Button(new Rect(Screen.width/2 - 200, Screen.height/2 + 35, 400, 32),language[languageset].frase[6])){
				gamestate = 4;
			}
			if(GUI.Button(new Rect(Screen.width/2 - 200, Screen.height/2 + 70, 400, 32),language[languageset].frase[3])){
				gamestate = 0;
			}
		}
		//criar um server
		if(gamestate == 15){
			// Server settings reached from the nickname screen: port, server password and
			// single-player. Back returns to state 2, whose host button reads these values.
			GUI.Label(new Rect(Screen.width/2 - 250, Screen.height/2 - 30, 400, 40),"PORT");
			porttostring = GUI.TextField(new Rect(Screen.width/2 - 0,Screen.height/2 - 30, 100, 30),porttostring,5);
			if(int.TryParse(porttostring, out porttoconec)) {porttoconec = int.Parse(porttostring);}
			if(porttoconec == 0)
			porttoconec = 25678;
			GUI.Label(new Rect(Screen.width/2 - 350, Screen.height/2+45-2, 400, 40),"Pass");
			Network.incomingPassword = GUI.TextField(new Rect(Screen.width/2 - 100,Screen.height/2+47,300,35),Network.incomingPassword,19);
			// Each click flips single-player, and the sign beside the button shows the current
			// setting.
			if(GUI.Button(new Rect(Screen.width/2 - 210, Screen.height/2 + 5, 400, 40),"SinglePlayer"))
			sp = !sp;
			
			if(sp)
			GUI.DrawTexture(new Rect(Screen.width/2 + 100,Screen.height/2 + 14,32,22),enabledsign);
			if(!sp)
			GUI.DrawTexture(new Rect(Screen.width/2 + 100,Screen.height/2 + 15,30,25),disabledsign);
			
			if(GUI.Button(new Rect(Screen.width/2 - 200, Screen.height/2 + 85, 400, 40),"Back")){
				gamestate = 2;
			}
		}
		//nickname
		if(gamestate == 2){
			// State 2 forces listing and the NAT test to follow single-player on every call.
			testnat = !sp;
			saveinlist = !sp;
			GUI.Label(new Rect(Screen.width/2 - 200, Screen.height/2 - 40, 400, 40),language[languageset].frase[8]);
			playernick = GUI.TextField(new Rect(Screen.width/2 - 150,Screen.height/2 - 5, 300, 38),playernick,10);
			if(GUI.Button(new Rect(Screen.width/2 - 200, Screen.height/2 + 30, 400, 40),language[languageset].frase[54])){
				gamestate = 15;
			}
			// Host button. It decides whether to use NAT, starts a 16-connection server on
			// porttoconec, optionally lists it, then loads scene 1 in state 3.
			if(GUI.Button(new Rect(Screen.width/2 - 200, Screen.height/2 + 70, 400, 35),language[languageset].frase[7])){
				iamserver = true;
				bool melhoraconeco;
				melhoraconeco = false;
				if(testnat)
				{
					// Without a public address, NAT is used. With one, the machine tests its own
					// address, and any status other than PublicIPIsConnectable, an undetermined
					// result included, also selects NAT.
					if(!Network.HavePublicAddress())
					{
						Debug.Log("nao tem ip publico");
						melhoraconeco = true;
						Debug.Log("usa o nat");
						ispub = false;
					}
					else
					{
						Debug.Log("tem ip publico");
						Network.connectionTesterIP = Network.player.ipAddress;
						testvar = Network.TestConnection(false);
						if (testvar != ConnectionTesterStatus.PublicIPIsConnectable || testvar == ConnectionTesterStatus.Error)
						{
							Debug.Log("publico nao conectavel");
							melhoraconeco = true;
							Debug.Log("usa o nat");
							ispub = false;
						}
						else
						{
						Debug.Log("publico conectavel");
							ispub = true;
						}
					}
					cannat = melhoraconeco;
				}
				Network.InitializeSecurity();
				Network.InitializeServer(16,porttoconec, melhoraconeco);
				// Listing first tests the connection against the master server. Only a result
				// other than Error registers the host, named after the nickname, and sets canlist.
				if(saveinlist)
				{
					Network.connectionTesterIP = MasterServer.ipAddress;
					testvar = Network.TestConnection(true);
					if(testvar != ConnectionTesterStatus.Error)
					{
						MasterServer.RegisterHost(("Zumbiblocks "+buildversion), playernick+"'s game", "Standart game");
						canlist = true;
						Debug.Log("Testou a lista e deu certo");
					}
					else
					{
						Debug.Log("Testou a lista e nao deu certo");
						canlist = false;
					}
				}
				gamestate = 3;
				Application.LoadLevel(1);
			}
			if(GUI.Button(new Rect(Screen.width/2 - 200, Screen.height/2 + 110, 400, 40),language[languageset].frase[3])){
				gamestate = 1;
			}
		}
		if(gamestate == 3){
		}
		//trocar servidor
		if(gamestate == 4){
			GUI.Label(new Rect(Screen.width/2 - 200, Screen.height/2 - 35, 400, 40),language[languageset].frase[8]);
			playernick = GUI.TextField(new Rect(Screen.width/2 - 150,Screen.height/2-0, 300, 33),playernick,10);
			GUI.Label(new Rect(Screen.width/2 - 170, Screen.height/2+35, 60, 40),"Ip:");
			// Only the first address is edited here, up to 40 characters. Joining resets trynow
			// and tries that single address.
			ipstoconec[0] = GUI.TextField(new Rect(Screen.width/2 - 115, Screen.height/2+38, 300, 33),ipstoconec[0],40);
			GUI.Label(new Rect(Screen.width/2 - 450, Screen.height/2+70, 400, 40),"PORT");
			porttostring = GUI.TextField(new Rect(Screen.width/2 - 200, Screen.height/2+74, 100, 30),porttostring,5);
			if(int.TryParse(porttostring, out porttoconec)) {porttoconec = int.Parse(porttostring);}
			if(porttoconec == 0)
			porttoconec = 25678;
			
			GUI.Label(new Rect(Screen.width/2 - 100, Screen.height/2+70, 100, 40),"Pass");
			the_password = GUI.TextField(new Rect(Screen.width/2 + 0,Screen.height/2+74, 300, 30),the_password,19);
			if(GUI.Button(new Rect(Screen.width/2 - 150, Screen.height/2 + 105, 140, 32),language[languageset].frase[3])){
				gamestate = 1;
			}
			if(GUI.Button(new Rect(Screen.width/2 + 5, Screen.height/2 + 105, 140, 32),language[languageset].frase[10])){
				gamestate = 5;
				iamserver = false;
				trynow = 0;
				ipstotry = 1;
				Application.LoadLevel(1);
			}
		}
		//erro de rede
		if(gamestate == 5){
		GUI.skin = guiskin;
			GUI.Label(new Rect(Screen.width/2 - 300, Screen.height/2 - 20, 600, 40),language[languageset].frase[11]);
			// Shown while a client connection is pending. Cancel disconnects, returns to scene 2
			// and opens the manual join screen.
			if(GUI.Button(new Rect(Screen.width/2 - 200, Screen.height/2 + 35, 400, 40),language[languageset].frase[12])){
				Network.Disconnect(0);
				Application.LoadLevel(2);
				gamestate = 4;
			}
			GUI.skin = guiskinerr;
			GUI.Label(new Rect(Screen.width/2 - 400,Screen.height/2 + 75, 800, 20),language[languageset].frase[13]);
			GUI.Label(new Rect(Screen.width/2 - 400,Screen.height/2 + 100, 800, 20),language[languageset].frase[14]);
			GUI.skin = guiskin;
		}
		if(gamestate == 6){
		}
		if(gamestate == 7){
		}
		
		//tela de morte
		if(gamestate == 8){
		// End screen reached from OnDisconnectedFromServer. It shows lastaccmoney and returns to
		// the main menu.
		sharedhud = 1;
			GUI.skin = newgui_square;
			GUI.color = Color.red;
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)+10,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.color = Color.yellow;
			GUI.Label(new Rect(center_gui_Pos-300,Screen.height/2-75, 600, 40),language[languageset].frase[15]);
			GUI.Label(new Rect(center_gui_Pos-300,Screen.height/2-50, 600, 40),language[languageset].frase[68]+" "+lastaccmoney+" $");
			GUI.color = Color.white;
			if(GUI.Button(new Rect(center_gui_Pos-200, Screen.height/2+15, 400, 32),language[languageset].frase[3])){
				gamestate = 0;
			}
		}
		//menu de audio
		if(gamestate == 9){
		sharedhud = 1;
			GUI.skin = newgui_square;
			GUI.color = Color.red;
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)-100,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)-50,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)-0,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)+50,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.color = Color.white;
			if(GUI.Button(new Rect(center_gui_Pos-200,(Screen.height/2)-95,400,32),language[languageset].frase[16])){
				gamestate = 10;
				errormsg = language[languageset].frase[9];
			}
			if(GUI.Button(new Rect(center_gui_Pos-200,(Screen.height/2)-45,400,32),language[languageset].frase[17])){
				gamestate = 16;
				errormsg = language[languageset].frase[9];
			}
			if(GUI.Button(new Rect(center_gui_Pos-200,(Screen.height/2)+5,400,32),language[languageset].frase[18])){
				// Opening the graphics screen copies the current quality settings and looks for
				// the current size in Screen.resolutions, defaulting to index 0. Setting i to the
				// length ends the search at the first match.
				gamestate = 20;
				pretend_antialias = QualitySettings.antiAliasing;
				pretend_texture = QualitySettings.masterTextureLimit;
				pretend_vsync = QualitySettings.vSyncCount;
				pretend_resolution = 0;
				i = 0;
				while(i < Screen.resolutions.Length)
				{
					if((Screen.height == Screen.resolutions[i].height) && (Screen.width == Screen.resolutions[i].width))
					{
						pretend_resolution = i;
						i = Screen.resolutions.Length;
						Debug.Log("encontrei minha resoluçao");
					}
					i++;
				}
			}
			// Leaving the options saves them.
			if(GUI.Button(new Rect(center_gui_Pos-200,(Screen.height/2)+55,400,32),language[languageset].frase[3])){
				gamestate = 0;
				errormsg = language[languageset].frase[9];
				save();
			}
		}
		//menu de sound
		if(gamestate == 16){
		sharedhud = 1;
			GUI.skin = newgui_square;
			GUI.color = Color.red;
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[1].width/2-30,(Screen.height/2)-40,newhud[1].width+60,newhud[1].height),newhud[1]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)-0,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)-80,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.Label(new Rect(center_gui_Pos-300,(Screen.height/2)-75, 600, 32),language[languageset].frase[55]+" = "+audiovol.ToString("F2"));
			// The slider clamps the value between 0 and 1, and the top of OnGUI applies it.
			audiovol = GUI.HorizontalSlider( new Rect( center_gui_Pos-240, (Screen.height/2)-33, 480, 15 ), audiovol, 0.0f, 1.0f );
			if(GUI.Button(new Rect(center_gui_Pos-200,(Screen.height/2)+5,400,32),language[languageset].frase[3])){
				gamestate = 9;
				errormsg = language[languageset].frase[9];
			}
		}
		//menu de controle
		if(gamestate == 10){
		sharedhud = 1;
			GUI.skin = newgui_square;
			GUI.color = Color.red;
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[1].width/2-30,(Screen.height/2)-40,newhud[1].width+60,newhud[1].height),newhud[1]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)-130,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)-80,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)-0,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)+50,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)+100,newhud[0].width,newhud[0].height),newhud[0]);
			//slider 1
			GUI.Label(new Rect(center_gui_Pos-300,(Screen.height/2)-75, 600, 32),language[languageset].frase[20]+mousesense.ToString("F2"));
			// Sensitivity ranges from 0.2 to 3.0 and is copied into each spawner.
			mousesense = GUI.HorizontalSlider( new Rect( center_gui_Pos-240, (Screen.height/2)-32, 480, 15 ), mousesense, 0.2f, 3.0f );
			GUI.color = Color.white;
			//botao 1
			if(GUI.Button(new Rect(center_gui_Pos-200,(Screen.height/2)-125,400,32),language[languageset].frase[19])){
				gamestate = 11;
			}
			//checkbox 1
			if(GUI.Button(new Rect(center_gui_Pos-230,(Screen.height/2)+5,400,32),language[languageset].frase[30])){
				autoreload = !autoreload;
			}
			// The sign's x position comes from the per-language offset in botaosizereload.
			if(autoreload)
			GUI.DrawTexture(new Rect(center_gui_Pos+(botaosizereload[languageset])-50,(Screen.height/2)+10,32,22),enabledsign);
			if(!autoreload)
			GUI.DrawTexture(new Rect(center_gui_Pos+(botaosizereload[languageset])-50,(Screen.height/2)+10,30,25),disabledsign);
			
			//botao 2
			if(GUI.Button(new Rect(center_gui_Pos-230,(Screen.height/2)+55,400,32),language[languageset].frase[70])){
				autoaim = !autoaim;
			}
			if(autoaim)
			GUI.DrawTexture(new Rect(center_gui_Pos+(botaosizeaim[languageset])-50,(Screen.height/2)+60,32,22),enabledsign);
			if(!autoaim)
			GUI.DrawTexture(new Rect(center_gui_Pos+(botaosizeaim[languageset])-50,(Screen.height/2)+60,30,25),disabledsign);
			//botao voltar
			if(GUI.Button(new Rect(center_gui_Pos-200,(Screen.height/2)+105,400,32),language[languageset].frase[3])){
				gamestate = 9;
				errormsg = language[languageset].frase[9];
				// Leaving saves the sensitivity and the two toggles.
				save();
			}
		}
		//menu de controle advanced
		if(gamestate == 11){
		// Static help text read from the current language table, followed by a back button to the
		// controls screen.
		sharedhud = 1;
			GUI.skin = guiskinerr;
			//con esp
			GUI.Label(new Rect(center_gui_Pos-200,(Screen.height/2)-100,400,32),language[languageset].frase[21]);
			GUI.Label(new Rect(center_gui_Pos-200,(Screen.height/2)-80,400,32),language[languageset].frase[22]);
			GUI.Label(new Rect(center_gui_Pos-200,(Screen.height/2)-65,400,32),language[languageset].frase[23]);
			//ctrl r
			GUI.Label(new Rect(center_gui_Pos-200,(Screen.height/2)-50,400,32),language[languageset].frase[24]);
			//duck
			GUI.Label(new Rect(center_gui_Pos-200,(Screen.height/2)-35,400,32),language[languageset].frase[47]);
			//carry
			GUI.Label(new Rect(center_gui_Pos-200,(Screen.height/2)-20,400,32),language[languageset].frase[25]);
			//messageslast
			GUI.Label(new Rect(center_gui_Pos-200,(Screen.height/2)-5,400,32),language[languageset].frase[31]);
			//messagewrirte
			GUI.Label(new Rect(center_gui_Pos-200,(Screen.height/2)+10,400,32),language[languageset].frase[46]);
			//messagewritemin
			GUI.Label(new Rect(center_gui_Pos-200,(Screen.height/2)+25,400,32),language[languageset].frase[81]);
			
			
			//boton go
			GUI.skin = newgui_square;
			GUI.color = Color.red;
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)+70,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.color = Color.white;
			if(GUI.Button(new Rect(center_gui_Pos-200,(Screen.height/2)+75,400,32),language[languageset].frase[3])){
				gamestate = 10;
				errormsg = language[languageset].frase[9];
			}
		}
		//tela de game over
		if(gamestate == 12){
		sharedhud = 1;
			GUI.skin = newgui_square;
			GUI.color = Color.red;
			GUI.DrawTexture(new Rect(center_gui_Pos-newhud[0].width/2,(Screen.height/2)+10,newhud[0].width,newhud[0].height),newhud[0]);
			GUI.skin = guiskinerr;
			GUI.color = Color.yellow;
			GUI.Label(new Rect(center_gui_Pos-200,(Screen.height/2)-105,400,32),language[languageset].frase[26]);
			GUI.Label(new Rect(center_gui_Pos-200,(Screen.height/2)-85,400,32),language[languageset].frase[27]);
			GUI.Label(new Rect(center_gui_Pos-200,(Screen.height/2)-65,400,32),language[languageset].frase[28]+lastscore+language[languageset].frase[29]);
			string spmi = null;
			string spse = null;
			// Minutes are shown as they are and seconds are padded, so 3 and 7 give 3:07.
			spmi = ""+timesurvivedmins;
			if(timesurvivedsecs < 10)
			spse = "0"+timesurvivedsecs;
			else
			spse = ""+timesurvivedsecs;
			GUI.Label(new Rect(center_gui_Pos-200,(Screen.height/2)-45,400,32),language[languageset].frase[57]+spmi+":"+spse);
			GUI.Label(new Rect(center_gui_Pos-200,(Screen.height/2)-25,400,32),language[languageset].frase[68]+lastaccmoney+"$");
			GUI.skin = newgui_square;
			GUI.color = Color.white;
			if(GUI.Button(new Rect(center_gui_Pos-200,(Screen.height/2)+15,400,32),language[languageset].frase[3])){
				gamestate = 0;
			}
		}
		
		//global show
		if(sharedhud == 2)
		{
			// Shop frame. It hides the character preview and shows the item preview, then draws
			// the logo, item name, price change, money, stat bars, language flags and fullscreen
			// button.
			if((elmanequim != null)&&(elmanequim.gameObject.activeSelf==true))
			elmanequim.gameObject.SetActive(false);
			if((item_show != null)&&(item_show.gameObject.activeSelf==false))
			item_show.gameObject.SetActive(true);
			
			GUI.color = Color.white;
			//logo
			GUI.DrawTexture(new Rect(10, 10, menulogo.width*0.3f, menulogo.height*0.3f),menulogo);
			GUI.DrawTexture(new Rect(menulogo.width*0.3f+20,5,1,Screen.height-10),SL_line);
			//FACA
			GUI.DrawTexture(new Rect(5,270,200,1),SL_line);
			
			
			GUI.skin = newgui_square;
			GUI.color = Color.red;
			GUI.Box(new Rect(10,menulogo.height*0.3f+44,200,32),"");
			GUI.Box(new Rect(10,menulogo.height*0.3f+350,200,28),"");
			GUI.Box(new Rect(10,menulogo.height*0.3f+380,200,28),"");
			
			GUI.skin.label.fontStyle = FontStyle.Normal;
			GUI.color = Color.yellow;
			GUI.Label(new Rect(21,menulogo.height*0.3f+381,175,25),money+" $");
			// The price line shows the cost in red in buy mode, or the sale gain in green in sell
			// mode.
			if(shopselected >= 0)
			{
				GUI.Label(new Rect(21,menulogo.height*0.3f+48,175,25),itemlist[shopselected].nome);
				if(shoptype == 0)
				{
					GUI.color=Color.red;
					GUI.Label(new Rect(21,menulogo.height*0.3f+351,175,25),"-"+itemlist[shopselected].price+" $");
				}
				if(shoptype == 1)
				{
					GUI.color=Color.green;
					GUI.Label(new Rect(21,menulogo.height*0.3f+351,175,25),"+"+itemlist[shopselected].sellprice+" $");
				}
			}
			GUI.skin.label.fontStyle = FontStyle.Bold;
			GUI.color = Color.white;
			GUI.skin = guiskinerr;
			GUI.Label(new Rect(25,menulogo.height*0.3f+12,150,25),buildversion);
			GUI.skin = guiskin;
			if(shopselected >= 0)
			{
				float deplustemperato;
				int numero;
				GUI.color = Color.white;
				GUI.skin = newgui_square2;
				// Stat bars for firearms (tipo 0). Each bar draws 5 px segments 6 px apart, each
				// worth a fixed amount, plus a last partial segment whose width is half the
				// remainder. At most 25 segments fit, because numero*6 must stay under 150.
				if(itemlist[shopselected].tipo==0)
				{
					GUI.color = Color.yellow;
					GUI.Label(new Rect(5,275,400,20),"DMG");
					GUI.Label(new Rect(5,295,400,20),"RAT");
					if(!itemlist[shopselected].prefab.GetComponent<sc_gunscript>().isbazuka)
					GUI.Label(new Rect(5,315,400,20),"ACC");
					else
					GUI.Label(new Rect(5,315,400,20),"RNG");
					GUI.Label(new Rect(5,335,400,20),"MAG");
					
					GUI.color = Color.green;
					// Damage above 250 shifts the bar colour from yellow toward red, fully red at
					// 1000. For example, damage 625 gives (625-250)/750 = 0.5, halfway.
					if(itemlist[shopselected].prefab.GetComponent<sc_gunscript>().dano > 250)
					{
					  	deplustemperato = itemlist[shopselected].prefab.GetComponent<sc_gunscript>().dano-250;
						GUI.color = Color.Lerp (Color.yellow, Color.red, deplustemperato/750);
					}
					// Damage bar at 10 per segment, over dano times bullets. Example with damage
					// 25 and 1 bullet: segments 0 and 1 are full (25 and 15 both exceed 10),
					// segment 2 gets 5/2 = 2.5 px, and the loop stops at 30.
					for(numero = 0; !(numero*10 >= (itemlist[shopselected].prefab.GetComponent<sc_gunscript>().dano*itemlist[shopselected].prefab.GetComponent<sc_gunscript>().bullets)) && (numero*6 < 150); numero++)
					{
						Color quad40 = GUI.color;
						quad40.a=0.5f;
						GUI.color=quad40;
						if(itemlist[shopselected].prefab.GetComponent<sc_gunscript>().dano*itemlist[shopselected].prefab.GetComponent<sc_gunscript>().bullets - numero*10 > 10)
						GUI.DrawTexture(new Rect(50+numero*6,280,5,10),SL_line);
						else
						{
						deplustemperato = itemlist[shopselected].prefab.GetComponent<sc_gunscript>().dano*itemlist[shopselected].prefab.GetComponent<sc_gunscript>().bullets - numero*10;
						GUI.DrawTexture(new Rect(50+numero*6,280,deplustemperato/2,10),SL_line);
						}
					}
					
					GUI.color = Color.green;
					// Rate bar at 5 per segment, read straight from rate.
					for(numero = 0;!(numero*5 >= itemlist[shopselected].prefab.GetComponent<sc_gunscript>().rate) && (numero*6 < 150); numero++)
					{
						Color quad42 = GUI.color;
						quad42.a=0.5f;
						GUI.color=quad42;
						if(itemlist[shopselected].prefab.GetComponent<sc_gunscript>().rate - numero*5 > 5)
						GUI.DrawTexture(new Rect(50+numero*6,300,5,10),SL_line);
						else
						{
						deplustemperato = itemlist[shopselected].prefab.GetComponent<sc_gunscript>().rate - numero*5;
						GUI.DrawTexture(new Rect(50+numero*6,300,deplustemperato/2,10),SL_line);
						}
					}
					
					if(!itemlist[shopselected].prefab.GetComponent<sc_gunscript>().isbazuka)
					{
						// Accuracy bar from (3-spread)*50 at 10 per segment. Spread 1 gives 100,
						// which is ten segments; spread 3 or more draws none.
						for(numero = 0;!(numero*10 >= (3-itemlist[shopselected].prefab.GetComponent<sc_gunscript>().spread)*50) && (numero*6 < 150); numero++)
						{
							Color quad44 = GUI.color;
							quad44.a=0.5f;
							GUI.color=quad44;
							if((3-itemlist[shopselected].prefab.GetComponent<sc_gunscript>().spread)*50 - numero*10 > 10)
							GUI.DrawTexture(new Rect(50+numero*6,320,5,10),SL_line);
							else
							{
							deplustemperato = (3-itemlist[shopselected].prefab.GetComponent<sc_gunscript>().spread)*50 - numero*10;
							GUI.DrawTexture(new Rect(50+numero*6,320,deplustemperato/2,10),SL_line);
							}
						}
					}
					else
					{
						// Explosive weapons show explosion range instead, at 3 per segment.
						for(numero = 0;!(numero*3 >= itemlist[shopselected].prefab.GetComponent<sc_gunscript>().rangeofexp) && (numero*6 < 150); numero++)
						{
							Color quad46 = GUI.color;
							quad46.a=0.5f;
							GUI.color=quad46;
							if(itemlist[shopselected].prefab.GetComponent<sc_gunscript>().rangeofexp - numero*3 > 3)
							GUI.DrawTexture(new Rect(50+numero*6,320,5,10),SL_line);
							else
							{
							deplustemperato = itemlist[shopselected].prefab.GetComponent<sc_gunscript>().rangeofexp - numero*3;
							GUI.DrawTexture(new Rect(50+numero*6,320,deplustemperato/2,10),SL_line);
							}
						}
					}
					//magazine
					for(numero = 0;numero*10 < itemlist[shopselected].prefab.GetComponent<sc_gunscript>().maxammo && (numero*6 < 150); numero++)
					{
						Color quad48 = GUI.color;
						quad48.a=0.5f;
						GUI.color=quad48;
						// Magazine bar at 10 rounds per segment. Only a remainder of 0.5 or less
						// is drawn as a partial segment, so 30 rounds gives three full segments
						// and the loop stops at 30.
						if(itemlist[shopselected].prefab.GetComponent<sc_gunscript>().maxammo - numero*10 > 0.5f)
						GUI.DrawTexture(new Rect(50+numero*6,340,5,10),SL_line);
						else
						{
						deplustemperato = itemlist[shopselected].prefab.GetComponent<sc_gunscript>().maxammo - numero*10;
						GUI.DrawTexture(new Rect(50+numero*6,340,deplustemperato/2,10),SL_line);
						}
					}
				}
				//melee
				if(itemlist[shopselected].tipo==2)
				{
					// Melee bars (tipo 2): damage at 10 per segment, speed as 100 minus the first
					// endtime at 10 per segment, and reach at 0.2 per segment. The fourth label
					// shows whether the weapon is blunt.
					GUI.color = Color.yellow;
					GUI.Label(new Rect(5,275,400,20),"DMG");
					GUI.Label(new Rect(5,295,400,20),"RAT");
					GUI.Label(new Rect(5,315,400,20),"RNG");
					if(itemlist[shopselected].prefab.GetComponent<sc_meelegun>().blunt)GUI.Label(new Rect(5,335,400,20),language[languageset].frase[73]);
					else GUI.Label(new Rect(5,335,400,20),language[languageset].frase[74]);
					GUI.color = Color.green;
					for(numero = 0;numero*10 < itemlist[shopselected].prefab.GetComponent<sc_meelegun>().dmg && (numero*6 < 150); numero++)
					{
						Color quad50 = GUI.color;
						quad50.a=0.5f;
						GUI.color=quad50;
						if(itemlist[shopselected].prefab.GetComponent<sc_meelegun>().dmg - numero*10 > 10)
						GUI.DrawTexture(new Rect(50+numero*6,280,5,10),SL_line);
						else
						{
						deplustemperato = itemlist[shopselected].prefab.GetComponent<sc_meelegun>().dmg - numero*10;
						GUI.DrawTexture(new Rect(50+numero*6,280,deplustemperato/2,10),SL_line);
						}
					}
					for(numero = 0;numero*10 < 100-itemlist[shopselected].prefab.GetComponent<sc_meelegun>().endtime[0] && (numero*6 < 150); numero++)
					{
						Color quad52 = GUI.color;
						quad52.a=0.5f;
						GUI.color=quad52;
						if(100-itemlist[shopselected].prefab.GetComponent<sc_meelegun>().endtime[0] - numero*10 > 10)
						GUI.DrawTexture(new Rect(50+numero*6,300,5,10),SL_line);
						else
						{
						deplustemperato = 100-itemlist[shopselected].prefab.GetComponent<sc_meelegun>().endtime[0] - numero*10;
						GUI.DrawTexture(new Rect(50+numero*6,300,deplustemperato/2,10),SL_line);
						}
					}
					float cnt;
					// cnt mirrors numero as a float so that the 0.2 steps compare in floating
					// point.
					for(numero = 0, cnt = 0; !(cnt*0.2f >= itemlist[shopselected].prefab.GetComponent<sc_meelegun>().range) && (numero*6 < 150); numero++, cnt = numero)
					{
						Color quad54 = GUI.color;
						quad54.a=0.5f;
						GUI.color=quad54;
						if(itemlist[shopselected].prefab.GetComponent<sc_meelegun>().range - cnt*0.2f > 0.2f)
						GUI.DrawTexture(new Rect(50+numero*6,320,5,10),SL_line);
						else
						{
						deplustemperato = itemlist[shopselected].prefab.GetComponent<sc_meelegun>().range - cnt*0.2f;
						GUI.DrawTexture(new Rect(50+numero*6,320,deplustemperato/2,10),SL_line);
						}
					}
				}
				//grenade
				if((itemlist[shopselected].tipo==4)&&(itemlist[shopselected].prefab.GetComponent<sc_throwable>().isgrenade)&&(itemlist[shopselected].prefab.GetComponent<sc_throwable>().throw_prefab.GetComponent<sc_granada>() != null))
				{
					// Grenades (tipo 4) get bars only when the throwable is a grenade whose thrown
					// prefab has sc_granada: damage at 35 per segment and blast range at 4 per
					// segment.
					GUI.color = Color.yellow;
					GUI.Label(new Rect(5,275,400,20),"DMG");
					GUI.Label(new Rect(5,295,400,20),"RNG");
					GUI.color = Color.green;
					sc_granada granada = itemlist[shopselected].prefab.GetComponent<sc_throwable>().throw_prefab.GetComponent<sc_granada>();
					float cnt_cent;
					for(numero = 0, cnt_cent = 0;!(cnt_cent*35 >= granada.dano) && (numero*6 < 150); numero++, cnt_cent = numero)
					{
						Color quad56 = GUI.color;
						quad56.a=0.5f;
						GUI.color=quad56;
						if(granada.dano - cnt_cent*35 > 35)
						GUI.DrawTexture(new Rect(50+numero*6,280,5,10),SL_line);
						else
						{
						deplustemperato = granada.dano - numero*35;
						GUI.DrawTexture(new Rect(50+numero*6,280,deplustemperato/2,10),SL_line);
						}
					}
					for(numero = 0, cnt_cent = 0;!(cnt_cent*4 >= granada.exp_range) && (numero*6 < 150); numero++, cnt_cent = numero)
					{
						Color quad58 = GUI.color;
						quad58.a=0.5f;
						GUI.color=quad58;
						if(granada.exp_range - cnt_cent*4 > 4)
						GUI.DrawTexture(new Rect(50+numero*6,300,5,10),SL_line);
						else
						{
						deplustemperato = granada.exp_range - numero*4;
						GUI.DrawTexture(new Rect(50+numero*6,300,deplustemperato/2,10),SL_line);
						}
					}
				}
			}
			GUI.color = Color.white;
				// Language flags, 40 px apart along the bottom. Hovering shows that table's
				// frase[0], and clicking switches languageset, which every label uses from then
				// on.
				for(i = 0; i < language.Length; i++)
				{
					def = Input.mousePosition;
					def.y = Screen.height - Input.mousePosition.y;
					if(new Rect(10+40*i,Screen.height-40,32,32).Contains(def))
					{
						GUI.skin = guiskinerr;
						GUI.Label(new Rect(0,Screen.height-70,140,25),language[i].frase[0]);
						GUI.skin = guiskin;
					}
					GUI.DrawTexture(new Rect(10+40*i,Screen.height-40,32,32),language[i].flag);
					if(GUI.Button(new Rect(10+40*i,Screen.height-40,32,32),""))
					{
						languageset = i;
					}
				}
			Color quad60 = GUI.color;
			quad60.a=0.5f;
			GUI.color=quad60;
			def = Input.mousePosition;
			def.y = Screen.height - Input.mousePosition.y;
			if(new Rect(160,Screen.height-fscreenbuton.height-8,fscreenbuton.width,fscreenbuton.height).Contains(def))
			{
				Color quad62 = GUI.color;
				quad62.a=1;
				GUI.color=quad62;
				GUI.skin = guiSlist;
				GUI.Label(new Rect(130,Screen.height-fscreenbuton.height-35,100,25),"Fullscreen");
				GUI.skin = guiskin;
			}
			GUI.DrawTexture(new Rect(160,Screen.height-fscreenbuton.height-8,fscreenbuton.width,fscreenbuton.height),fscreenbuton);
			Color quad64 = GUI.color;
			quad64.a=1;
			GUI.color=quad64;
			if(GUI.Button(new Rect(160,Screen.height-fscreenbuton.height-8,fscreenbuton.width,fscreenbuton.height),""))
				{
					// Going fullscreen stores the windowed size and switches to the last entry of
					// Screen.resolutions; leaving fullscreen restores the stored size. Both
					// directions schedule a preview rebuild, since preview placement depends on
					// screen size.
					if(!Screen.fullScreen)
					{
						screenlastx = Screen.width;
						screenlasty = Screen.height;
						Screen.SetResolution((Screen.resolutions[Screen.resolutions.Length-1].width)/1,(Screen.resolutions[Screen.resolutions.Length-1].height)/1,true);
					}
					else
					Screen.SetResolution(screenlastx/1,screenlasty/1,false);
					mane_up_cont = 1;
				}
		}
		
		//hud show
		if(sharedhud == 1)
		{
			// Menu frame. It shows the character preview and hides the item preview, then draws
			// the nickname, money, version, errormsg, language flags and the same fullscreen
			// button as the shop frame.
			if((elmanequim != null)&&(elmanequim.gameObject.activeSelf==false))
			elmanequim.gameObject.SetActive(true);
			if((item_show != null)&&(item_show.gameObject.activeSelf==true))
			item_show.gameObject.SetActive(false);
			
			GUI.color = Color.white;
			//logo
			GUI.DrawTexture(new Rect(10, 10, menulogo.width*0.3f, menulogo.height*0.3f),menulogo);
			GUI.DrawTexture(new Rect(menulogo.width*0.3f+20,5,1,Screen.height-10),SL_line);
			
			
			GUI.skin = newgui_square;
			GUI.color = Color.red;
			GUI.Box(new Rect(10,menulogo.height*0.3f+45,200,28),"");
			GUI.Box(new Rect(10,menulogo.height*0.3f+380,200,28),"");
			GUI.skin.label.fontStyle = FontStyle.Normal;
			GUI.color = Color.yellow;
			GUI.Label(new Rect(21,menulogo.height*0.3f+46,175,25),playernick);
			GUI.Label(new Rect(21,menulogo.height*0.3f+381,175,25),money+" $");
			GUI.skin.label.fontStyle = FontStyle.Bold;
			GUI.color = Color.white;
			GUI.skin = guiskinerr;
			GUI.Label(new Rect(25,menulogo.height*0.3f+12,150,25),buildversion);
			
			// errormsg is drawn here at the bottom centre of every menu screen, so failure texts
			// set by the network callbacks stay visible until something replaces them.
			GUI.Label(new Rect(center_gui_Pos-400,Screen.height-25,800,20),errormsg);
			
			GUI.skin = guiskin;
			
				for(i = 0; i < language.Length; i++)
				{
					def = Input.mousePosition;
					def.y = Screen.height - Input.mousePosition.y;
					if(new Rect(10+40*i,Screen.height-40,32,32).Contains(def))
					{
						GUI.skin = guiskinerr;
						GUI.Label(new Rect(0,Screen.height-70,140,25),language[i].frase[0]);
						GUI.skin = guiskin;
					}
					GUI.DrawTexture(new Rect(10+40*i,Screen.height-40,32,32),language[i].flag);
					if(GUI.Button(new Rect(10+40*i,Screen.height-40,32,32),""))
					{
						languageset = i;
					}
				}
			Color quad66 = GUI.color;
			quad66.a=0.5f;
			GUI.color=quad66;
			def = Input.mousePosition;
			def.y = Screen.height - Input.mousePosition.y;
			if(new Rect(160,Screen.height-fscreenbuton.height-8,fscreenbuton.width,fscreenbuton.height).Contains(def))
			{
				Color quad68 = GUI.color;
				quad68.a=1;
				GUI.color=quad68;
				GUI.skin = guiSlist;
				GUI.Label(new Rect(130,Screen.height-fscreenbuton.height-35,100,25),"Fullscreen");
				GUI.skin = guiskin;
			}
			GUI.DrawTexture(new Rect(160,Screen.height-fscreenbuton.height-8,fscreenbuton.width,fscreenbuton.height),fscreenbuton);
			Color quad70 = GUI.color;
			quad70.a=1;
			GUI.color=quad70;
			if(GUI.Button(new Rect(160,Screen.height-fscreenbuton.height-8,fscreenbuton.width,fscreenbuton.height),""))
				{
					if(!Screen.fullScreen)
					{
						screenlastx = Screen.width;
						screenlasty = Screen.height;
						Screen.SetResolution((Screen.resolutions[Screen.resolutions.Length-1].width)/1,(Screen.resolutions[Screen.resolutions.Length-1].height)/1,true);
					}
					else
					Screen.SetResolution(screenlastx/1,screenlasty/1,false);
					mane_up_cont = 1;
				}
		}
	}
	public void cleanbodies(Transform notdelete){
		return;
		}
	public void Main () {
	}
}
