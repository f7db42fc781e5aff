/// <summary>
/// Runs a networked match from the peer that owns this controller. It keeps a compact registry of
/// player spawner objects and copies their names, kills, money and pings into the match data object
/// on timers. Kicks, IP bans and chat broadcasts go out as RPCs on those spawners. Each frame,
/// Update sweeps destroyed spawners out of the registry; once gamestarted is set, it also spawns
/// ground items on a rate counter, starts waves of zumbi-tagged enemies scaled by wave number, and
/// advances the match clock. When no Player-tagged objects remain, it broadcasts the result, stores
/// score and money in the game controller, saves and loads another scene.
/// </summary>
[System.Serializable]
public class sc_matchcontroller : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Match seconds that must pass (increasesecs must exceed this) before zspawnrate grows by
	/// rateincrease; with the default 30 that happens every 31 ticked seconds.
	/// </summary>
	public int secstoincrease;

	public float rateincrease;

	/// <summary>
	/// Current wave number; each wave start increments it before use, so the first wave is 1 and
	/// enemy stats scale by wave - 1.
	/// </summary>
	public int wave;

	/// <summary>
	/// Cap on grounditem-tagged objects; no item spawns while that many or more exist.
	/// </summary>
	public int ismax;

	public UnityEngine.GameObject[] itemspawnpoints;

	/// <summary>
	/// Added to itemspawncont as 1000 * rate per second; the default 0.05 gives 50 per second, so
	/// an item spawn is tried about every 20 seconds once the counter passes 1000.
	/// </summary>
	public float itemspawnrate;

	public float itemspawncont;

	public float zspawnrate;

	public float zspawncont;

	/// <summary>
	/// Refreshed from the zumbi tag every started frame and after each spawned enemy, so the zsmax
	/// cap sees enemies added earlier in the same wave.
	/// </summary>
	public UnityEngine.GameObject[] zsinscene;

	public UnityEngine.GameObject[] playersinscene;

	public UnityEngine.GameObject[] bodiesinscene;

	public UnityEngine.GameObject[] isinscene;

	/// <summary>
	/// Upper bound on live zumbi-tagged objects; a wave stops spawning once this count is reached.
	/// </summary>
	public int zsmax;

	/// <summary>
	/// Base enemy count per wave; wave n asks for zminforwave + n - 1, so with the default 15, wave
	/// 1 gets 15 and wave 6 gets 20, each still limited by zsmax.
	/// </summary>
	public int zminforwave;

	public UnityEngine.GameObject[] zspawnpoints;

	public UnityEngine.Transform zumbifab;

	public UnityEngine.Transform terra;

	public UnityEngine.GameObject[] bagspawnpoints;

	/// <summary>
	/// Registry of spawner objects; only slots 0..spawners-1 are live, and a spawner's slot index
	/// is what kick_player, ban_player_ip and the match data arrays use.
	/// </summary>
	public UnityEngine.GameObject[] everybodyspawners;

	public int spawners;

	/// <summary>
	/// Handed to each spawned enemy, and at match end receives score, survival time and money.
	/// </summary>
	public UnityEngine.Transform gamecontrol;

	public int minute;

	public int second;

	public float timecont;

	public int increasesecs;

	public bool gamestarted;

	/// <summary>
	/// Its sc_matchdata component holds the per-slot arrays, and its networkView carries syncnames,
	/// syncinfo and syncwave.
	/// </summary>
	public UnityEngine.Transform matchdata;

	/// <summary>
	/// Spawner whose match money is added to the game controller's total when the match ends.
	/// </summary>
	public UnityEngine.Transform myspawner;

	public bool gameended;

	/// <summary>
	/// Grows 1000 per second once endgame broadcasting has begun; wrap-up happens when it exceeds
	/// 1000 * secstoendgame.
	/// </summary>
	public float endgameconter;

	public int secstoendgame;

	public UnityEngine.Transform[] grounditens;

	public bool separator_of_metal;

	public UnityEngine.Transform supllyprefab;

	public UnityEngine.Transform ammoboxprefab;

	/// <summary>
	/// Prefabs for the weighted item roll; itensprob needs at least as many entries, one weight per
	/// prefab at the same index.
	/// </summary>
	public UnityEngine.Transform[] itemsrand;

	public int[] itensprob;

	/// <summary>
	/// A roll in [0, probmax) below probmin spawns a weighted item, any other roll an ammo box;
	/// e.g. probmax 10 and probmin 3 give items 3 times in 10.
	/// </summary>
	public int probmax;

	public int probmin;

	/// <summary>
	/// Same kind of roll for enemies: Random.Range(0, backpackprobmax) below backpackprobmin sets
	/// carryitem on the spawned enemy.
	/// </summary>
	public int backpackprobmax;

	public int backpackprobmin;

	/// <summary>
	/// Timers scaled by deltaTime: this one grows 50 per second (refresh after 2 s),
	/// matinfosendconter 100 per second (sync after 0.75 s), endconter 100 per second (4 s before
	/// endgame broadcasting).
	/// </summary>
	public float matinfoconter;

	public float matinfosendconter;

	public float endconter;

	/// <summary>
	/// Seconds since the last wave, counted only while canlongwave is true; past 120 it forces a
	/// new wave even with enemies left.
	/// </summary>
	public float longwaveconter;

	/// <summary>
	/// Banned IP strings; only the first bannedips entries are live and the array length is the
	/// blacklist capacity.
	/// </summary>
	public string[] bannedip;

	public int bannedips;

	/// <summary>
	/// Cleared when a wave is forced by the 120-second limit, which freezes longwaveconter so the
	/// next wave waits for 3 or fewer enemies; set again when a wave starts that way.
	/// </summary>
	public bool canlongwave;

	/// <summary>
	/// Scratch total for the weighted item roll, reused both to sum the weights and to track each
	/// bucket's lower edge.
	/// </summary>
	public int randomcont;

	public UnityEngine.Transform[] contructions;

	/// <summary>
	/// Starting defaults; values serialized on the component in the scene replace them when Unity
	/// deserializes it.
	/// </summary>
	public sc_matchcontroller()
	{
		this.secstoincrease = 30;
		this.rateincrease = 0.5f;
		this.ismax = 15;
		this.itemspawnrate = 0.05f;
		this.zspawnrate = 0.2f;
		this.zsmax = 50;
		this.zminforwave = 15;
		this.secstoendgame = 3;
		this.canlongwave = true;
	}

	/// <summary>
	/// Network-instantiates building prefab bid at the given pose in group 10 and stamps ownerid on
	/// its sc_haveowner component.
	/// </summary>
	public virtual void generate_bulding (int bid, int ownerid, UnityEngine.Vector3 pos, UnityEngine.Quaternion rot)
	{
		UnityEngine.Transform obj = ((UnityEngine.Transform)(UnityEngine.Network.Instantiate(this.contructions[bid], pos, rot, 10)));
		((sc_haveowner)obj.GetComponent(typeof(sc_haveowner))).id = ownerid;
	}
	 
	/// <summary>
	/// Unity callback for each new connection: compares the peer's IP with the live ban entries and
	/// drops it with a disconnection notice on the first match.
	/// </summary>
	public virtual void OnPlayerConnected (UnityEngine.NetworkPlayer pl)
	{
		{
			int i = 0;
			int len = this.bannedips;
			while ((i < len))
			{
				if (pl.ipAddress == this.bannedip[i])
				{
					UnityEngine.Network.CloseConnection(pl, true);
					break;
				}
				i++;
				continue;
			}
		}
	}
	 
	/// <summary>
	/// Removes ban entry n by moving the last live entry into slot n, so the former last entry
	/// takes id n; e.g. with 3 bans, removing 0 puts entry 2 at 0. The unban notice goes only to
	/// spawner slot 0's local receivechat.
	/// </summary>
	public virtual void disban_player_ip (int n)
	{
		if (n < this.bannedips)
		{
			((sc_spawner)this.everybodyspawners[0].GetComponent(typeof(sc_spawner))).receivechat(("Ubanned: " + this.bannedip[n]), 5);
			this.bannedip[n] = this.bannedip[(this.bannedips - 1)];
			this.bannedips--;
		}
		else
		{
			this.spreadchat("Invalid IP Id!", 2);
		}
	}
	 
	/// <summary>
	/// Bans the owner of spawner slot p: stores its IP in the next free blacklist entry, announces
	/// it and closes the connection. Refuses the local player's own spawner and a full blacklist; a
	/// p at or past spawners does nothing.
	/// </summary>
	public virtual void ban_player_ip (int p)
	{
		if (p < this.spawners)
		{
			if (this.everybodyspawners[p].networkView.owner != UnityEngine.Network.player)
			{
				if (this.bannedips < this.bannedip.Length)
				{
					this.spreadchat(("Admin banned " + ((sc_spawner)this.everybodyspawners[p].GetComponent(typeof(sc_spawner))).playername), 2);
					this.bannedip[this.bannedips] = this.everybodyspawners[p].networkView.owner.ipAddress;
					UnityEngine.Network.CloseConnection(this.everybodyspawners[p].networkView.owner, true);
					this.bannedips++;
				}
				else
				{
					((sc_spawner)this.everybodyspawners[0].GetComponent(typeof(sc_spawner))).receivechat("Blacklist is full!", 2);
				}
			}
			else
			{
				((sc_spawner)this.everybodyspawners[0].GetComponent(typeof(sc_spawner))).receivechat("Cant ban yourself!", 2);
			}
		}
	}
	 
	/// <summary>
	/// Same slot checks as ban_player_ip but only closes the connection, so the peer can reconnect.
	/// </summary>
	public virtual void kick_player (int p)
	{
		if (p < this.spawners)
		{
			if (this.everybodyspawners[p].networkView.owner != UnityEngine.Network.player)
			{
				this.spreadchat(("Admin kicked " + ((sc_spawner)this.everybodyspawners[p].GetComponent(typeof(sc_spawner))).playername), 2);
				UnityEngine.Network.CloseConnection(this.everybodyspawners[p].networkView.owner, true);
			}
			else
			{
				((sc_spawner)this.everybodyspawners[0].GetComponent(typeof(sc_spawner))).receivechat("Cant kick yourself!", 2);
			}
		}
	}
	 
	public virtual void server_say (string mes)
	{
		{
			int i = 0;
			int len = this.spawners;
			while ((i < len))
			{
				this.everybodyspawners[i].networkView.RPC("servermessage", UnityEngine.RPCMode.All, new object[]
				{
					mes
				});
				i++;
				continue;
			}
		}
	}
	 
	/// <summary>
	/// Broadcasts a chat line with the cor value through a receivechat RPC to all peers on every
	/// registered spawner.
	/// </summary>
	public virtual void spreadchat (string mes, int cor)
	{
		{
			int i = 0;
			int len = this.spawners;
			while ((i < len))
			{
				this.everybodyspawners[i].networkView.RPC("receivechat", UnityEngine.RPCMode.All, new object[]
				{
					mes,
					cor
				});
				i++;
				continue;
			}
		}
	}
	 
	/// <summary>
	/// Only the peer owning this networkView spawns. It picks a random bagspawn point,
	/// network-instantiates the supply prefab there, lifts it by its sc_suplly height, and makes
	/// this copy the position sender rather than the receiver.
	/// </summary>
	public virtual void spawnsuplly ()
	{
		if (this.networkView.isMine)
		{
			UnityEngine.Transform currentsuplly = null;
			this.bagspawnpoints = UnityEngine.GameObject.FindGameObjectsWithTag("bagspawn");
			int msp = UnityEngine.Random.Range(0, this.bagspawnpoints.Length);
			// The Vector2 holds the point's x and z; y is taken from the point directly when the
			// Vector3 is built.
			UnityEngine.Vector2 pos = default(UnityEngine.Vector2);
			pos.x = this.bagspawnpoints[msp].transform.position.x;
			pos.y = this.bagspawnpoints[msp].transform.position.z;
			currentsuplly = ((UnityEngine.Transform)(UnityEngine.Network.Instantiate(this.supllyprefab, new UnityEngine.Vector3(pos.x, this.bagspawnpoints[msp].transform.position.y, pos.y), this.bagspawnpoints[msp].transform.rotation, 5)));
			// Final height is spawned y plus sc_suplly.height, e.g. 4 + 10 puts it at 14 with x
			// and z unchanged.
			float dhill = (currentsuplly.position.y + ((sc_suplly)currentsuplly.GetComponent(typeof(sc_suplly))).height);
			UnityEngine.Vector3 nposu = currentsuplly.position;
			nposu.y = dhill;
			currentsuplly.position = nposu;
			((sc_sendpositionupdate)currentsuplly.GetComponent(typeof(sc_sendpositionupdate))).enabled = true;
			((sc_updateposition)currentsuplly.GetComponent(typeof(sc_updateposition))).enabled = false;
		}
	}
	 
	/// <summary>
	/// Network-spawns ground item prefab id as the position-sending copy, with a fixed decay time
	/// of 30000 and the given quantity, ammo and decay flag; a negative id spawns nothing.
	/// </summary>
	public virtual void spawnitem (int id, UnityEngine.Vector3 pos, UnityEngine.Quaternion rot, int quant, int ammo, bool decay)
	{
		UnityEngine.Transform currentitem = null;
		if (id >= 0)
		{
			currentitem = ((UnityEngine.Transform)(UnityEngine.Network.Instantiate(this.grounditens[id], pos, rot, 6)));
			((sc_updateposition)currentitem.GetComponent(typeof(sc_updateposition))).enabled = false;
			((sc_sendpositionupdate)currentitem.GetComponent(typeof(sc_sendpositionupdate))).enabled = true;
			((sc_canbetaken)currentitem.GetComponent(typeof(sc_canbetaken))).decaytime = 30000;
			((sc_canbetaken)currentitem.GetComponent(typeof(sc_canbetaken))).quant = quant;
			((sc_canbetaken)currentitem.GetComponent(typeof(sc_canbetaken))).ammo = ammo;
			((sc_canbetaken)currentitem.GetComponent(typeof(sc_canbetaken))).decay = decay;
		}
	}
	 
	/// <summary>
	/// Finds Fspawner's slot and re-sends its index through buffered setpermission so later joiners
	/// also receive it; setting ai = spawners ends the search at the first match. An unregistered
	/// spawner goes through addspawner instead.
	/// </summary>
	public virtual void updatepermission (UnityEngine.GameObject Fspawner)
	{
		int ai = 0;
		bool found = false;
		for (; ai < this.spawners; ai++)
		{
			if (this.everybodyspawners[ai].gameObject == Fspawner)
			{
				Fspawner.networkView.RPC("setpermission", UnityEngine.RPCMode.AllBuffered, new object[]
				{
					true,
					ai
				});
				found = true;
				ai = this.spawners;
			}
		}
		if (!found)
		{
			this.addspawner(Fspawner);
		}
	}
	 
	/// <summary>
	/// Appends Fspawner at slot spawners if capacity remains, tells it its index, announces it,
	/// then rebuilds the names, kills and money for all live slots and syncs them to other peers; a
	/// full registry ignores the call.
	/// </summary>
	public virtual void addspawner (UnityEngine.GameObject Fspawner)
	{
		int ai = 0;
		if (this.spawners < this.everybodyspawners.Length)
		{
			this.everybodyspawners[this.spawners] = Fspawner;
			this.everybodyspawners[this.spawners].networkView.RPC("setpermission", UnityEngine.RPCMode.AllBuffered, new object[]
			{
				true,
				this.spawners
			});
			this.spawners++;
			// spawners was just incremented, so spawners - 1 is the new entry.
			this.spreadchat((((sc_spawner)this.everybodyspawners[(this.spawners - 1)].GetComponent(typeof(sc_spawner))).playername + " connected."), 3);
			for (ai = 0; ai < this.spawners; ai++)
			{
				((sc_matchdata)this.matchdata.GetComponent(typeof(sc_matchdata))).playernames[ai] = ((sc_spawner)this.everybodyspawners[ai].GetComponent(typeof(sc_spawner))).playername;
				((sc_matchdata)this.matchdata.GetComponent(typeof(sc_matchdata))).playerkills[ai] = ((sc_spawner)this.everybodyspawners[ai].GetComponent(typeof(sc_spawner))).kills;
				((sc_matchdata)this.matchdata.GetComponent(typeof(sc_matchdata))).playermoneys[ai] = ((sc_spawner)this.everybodyspawners[ai].GetComponent(typeof(sc_spawner))).money;
				((sc_matchdata)this.matchdata.GetComponent(typeof(sc_matchdata))).playersingame = this.spawners;
			}
			// Names go as one RPC per slot, while kills, money and pings go as whole arrays in a
			// single syncinfo call.
			for (ai = 0; ai < this.spawners; ai++)
			{
				this.matchdata.networkView.RPC("syncnames", UnityEngine.RPCMode.Others, new object[]
				{
					((sc_matchdata)this.matchdata.GetComponent(typeof(sc_matchdata))).playernames[ai],
					ai
				});
			}
			this.matchdata.networkView.RPC("syncinfo", UnityEngine.RPCMode.Others, new object[]
			{
				((sc_matchdata)this.matchdata.GetComponent(typeof(sc_matchdata))).playerkills,
				((sc_matchdata)this.matchdata.GetComponent(typeof(sc_matchdata))).playermoneys,
				((sc_matchdata)this.matchdata.GetComponent(typeof(sc_matchdata))).playerpings,
				((sc_matchdata)this.matchdata.GetComponent(typeof(sc_matchdata))).playersingame
			});
		}
	}
	 
	/// <summary>
	/// Deletes slot Fspawner by moving the last live entry into it, then rebuilds and syncs match
	/// data as addspawner does. The moved spawner receives setpermission with its new index; a null
	/// entry, such as a destroyed spawner in the last slot copied onto itself, gets no RPC.
	/// </summary>
	public virtual void removespawner (int Fspawner)
	{
		int ai = 0;
		this.everybodyspawners[Fspawner] = this.everybodyspawners[(this.spawners - 1)];
		if (this.everybodyspawners[Fspawner] != null)
		{
			this.everybodyspawners[Fspawner].networkView.RPC("setpermission", UnityEngine.RPCMode.All, new object[]
			{
				true,
				Fspawner
			});
		}
		// The old last slot still holds a reference after the move but now lies outside the live
		// range.
		this.spawners--;
		for (ai = 0; ai < this.spawners; ai++)
		{
			((sc_matchdata)this.matchdata.GetComponent(typeof(sc_matchdata))).playernames[ai] = ((sc_spawner)this.everybodyspawners[ai].GetComponent(typeof(sc_spawner))).playername;
			((sc_matchdata)this.matchdata.GetComponent(typeof(sc_matchdata))).playerkills[ai] = ((sc_spawner)this.everybodyspawners[ai].GetComponent(typeof(sc_spawner))).kills;
			((sc_matchdata)this.matchdata.GetComponent(typeof(sc_matchdata))).playermoneys[ai] = ((sc_spawner)this.everybodyspawners[ai].GetComponent(typeof(sc_spawner))).money;
			((sc_matchdata)this.matchdata.GetComponent(typeof(sc_matchdata))).playersingame = this.spawners;
		}
		for (ai = 0; ai < this.spawners; ai++)
		{
			this.matchdata.networkView.RPC("syncnames", UnityEngine.RPCMode.Others, new object[]
			{
				((sc_matchdata)this.matchdata.GetComponent(typeof(sc_matchdata))).playernames[ai],
				ai
			});
		}
		this.matchdata.networkView.RPC("syncinfo", UnityEngine.RPCMode.Others, new object[]
		{
			((sc_matchdata)this.matchdata.GetComponent(typeof(sc_matchdata))).playerkills,
			((sc_matchdata)this.matchdata.GetComponent(typeof(sc_matchdata))).playermoneys,
			((sc_matchdata)this.matchdata.GetComponent(typeof(sc_matchdata))).playerpings,
			((sc_matchdata)this.matchdata.GetComponent(typeof(sc_matchdata))).playersingame
		});
	}
	 
	/// <summary>
	/// Zombie and item spawn points are cached once here, while bag points are queried again in
	/// spawnsuplly.
	/// </summary>
	public virtual void Start ()
	{
		this.zspawnpoints = UnityEngine.GameObject.FindGameObjectsWithTag("zombiespawn");
		this.itemspawnpoints = UnityEngine.GameObject.FindGameObjectsWithTag("itemspawn");
		this.bagspawnpoints = UnityEngine.GameObject.FindGameObjectsWithTag("bagspawn");
	}
	 
	public virtual void Update ()
	{
		int zspaw = 0;
		int sspaw = 0;
		int wpaw = 0;
		int pick = 0;
		float spawnx = 0;
		float spawnz = 0;
		int ir = 0;
		UnityEngine.Transform cur = null;
		// Sweeps destroyed spawners. removespawner moves the last entry into slot ir, so ir--
		// makes the loop check that moved entry next.
		for (ir = 0; ir < this.spawners; ir++)
		{
			if (this.everybodyspawners[ir] == null)
			{
				this.removespawner(ir);
				ir--;
			}
		}
		// Grows 50 per second, so pings, names, kills and money are copied into match data about
		// every 2 seconds.
		this.matinfoconter = (this.matinfoconter + (50 * UnityEngine.Time.deltaTime));
		if (!(this.matinfoconter <= 100))
		{
			for (ir = 0; ir < this.spawners; ir++)
			{
				((sc_matchdata)this.matchdata.GetComponent(typeof(sc_matchdata))).playerpings[ir] = UnityEngine.Network.GetAveragePing(this.everybodyspawners[ir].networkView.owner);
				((sc_matchdata)this.matchdata.GetComponent(typeof(sc_matchdata))).playernames[ir] = ((sc_spawner)this.everybodyspawners[ir].GetComponent(typeof(sc_spawner))).playername;
				((sc_matchdata)this.matchdata.GetComponent(typeof(sc_matchdata))).playerkills[ir] = ((sc_spawner)this.everybodyspawners[ir].GetComponent(typeof(sc_spawner))).kills;
				((sc_matchdata)this.matchdata.GetComponent(typeof(sc_matchdata))).playermoneys[ir] = ((sc_spawner)this.everybodyspawners[ir].GetComponent(typeof(sc_spawner))).money;
				((sc_matchdata)this.matchdata.GetComponent(typeof(sc_matchdata))).playersingame = this.spawners;
			}
			this.matinfoconter = 0;
		}
		// Grows 100 per second, so the arrays go to other peers about every 0.75 seconds,
		// independent of the 2-second refresh.
		this.matinfosendconter = (this.matinfosendconter + (100 * UnityEngine.Time.deltaTime));
		if (!(this.matinfosendconter <= 75))
		{
			this.matchdata.networkView.RPC("syncinfo", UnityEngine.RPCMode.Others, new object[]
			{
				((sc_matchdata)this.matchdata.GetComponent(typeof(sc_matchdata))).playerkills,
				((sc_matchdata)this.matchdata.GetComponent(typeof(sc_matchdata))).playermoneys,
				((sc_matchdata)this.matchdata.GetComponent(typeof(sc_matchdata))).playerpings,
				((sc_matchdata)this.matchdata.GetComponent(typeof(sc_matchdata))).playersingame
			});
			this.matinfosendconter = 0;
		}
		if (this.gamestarted)
		{
			// itemspawncont resets only after a spawn, so while ismax items exist it keeps
			// growing, and the next spawn comes on the first frame the count drops below the cap.
			this.itemspawncont = (this.itemspawncont + (1000 * this.itemspawnrate * UnityEngine.Time.deltaTime));
			if (!(this.itemspawncont <= 1000))
			{
				this.isinscene = UnityEngine.GameObject.FindGameObjectsWithTag("grounditem");
				if (this.isinscene.Length < this.ismax)
				{
					sspaw = UnityEngine.Random.Range(0, this.itemspawnpoints.Length);
					// Position is uniform within the point's footprint: x in position.x ±
					// localScale.x/2, and likewise for z; e.g. a point at x 10 with scale 4 yields
					// 8 to 12.
					spawnx = (this.itemspawnpoints[sspaw].transform.position.x + UnityEngine.Random.Range(-(this.itemspawnpoints[sspaw].transform.localScale.x / 2), (this.itemspawnpoints[sspaw].transform.localScale.x / 2)));
					spawnz = (this.itemspawnpoints[sspaw].transform.position.z + UnityEngine.Random.Range(-(this.itemspawnpoints[sspaw].transform.localScale.z / 2), (this.itemspawnpoints[sspaw].transform.localScale.z / 2)));
					// ir holds the item-versus-ammo roll here before it becomes a loop index.
					ir = UnityEngine.Random.Range(0, this.probmax);
					if (ir < this.probmin)
					{
						this.randomcont = 0;
						// Weighted pick: sum the weights, draw pick in [0, sum), then find the
						// bucket that contains it; e.g. weights 3,1 give sum 4, picks 0-2 select
						// prefab 0 and 3 selects prefab 1.
						for (ir = 0; ir < this.itemsrand.Length; ir++)
						{
							this.randomcont = (this.randomcont + this.itensprob[ir]);
						}
						pick = UnityEngine.Random.Range(0, this.randomcont);
						this.randomcont = 0;
						for (ir = 0; ir < this.itemsrand.Length; ir++)
						{
							if ((pick >= this.randomcont && pick < (this.randomcont + this.itensprob[ir])))
							{
								// pick is overwritten with the chosen index, and the loop breaks
								// before randomcont adds this bucket.
								pick = ir;
								break;
							}
							this.randomcont = (this.randomcont + this.itensprob[ir]);
						}
						// Spawned 1.28 above the point's y, with the local copy as position
						// sender.
						cur = ((UnityEngine.Transform)(UnityEngine.Network.Instantiate(this.itemsrand[pick], new UnityEngine.Vector3(spawnx, (this.itemspawnpoints[sspaw].transform.position.y + 1.28f), spawnz), this.itemsrand[pick].rotation, 5)));
						((sc_updateposition)cur.GetComponent(typeof(sc_updateposition))).enabled = false;
						((sc_sendpositionupdate)cur.GetComponent(typeof(sc_sendpositionupdate))).enabled = true;
					}
					else
					{
						cur = ((UnityEngine.Transform)(UnityEngine.Network.Instantiate(this.ammoboxprefab, new UnityEngine.Vector3(spawnx, (this.itemspawnpoints[sspaw].transform.position.y + 1.28f), spawnz), this.ammoboxprefab.rotation, 5)));
						((sc_updateposition)cur.GetComponent(typeof(sc_updateposition))).enabled = false;
						((sc_sendpositionupdate)cur.GetComponent(typeof(sc_sendpositionupdate))).enabled = true;
					}
					this.isinscene = UnityEngine.GameObject.FindGameObjectsWithTag("grounditem");
					this.itemspawncont = 0;
				}
			}
			this.zsinscene = UnityEngine.GameObject.FindGameObjectsWithTag("zumbi");
			if (this.canlongwave)
			{
				this.longwaveconter = (this.longwaveconter + (1 * UnityEngine.Time.deltaTime));
			}
			this.zspawncont = (this.zspawncont + (1 * UnityEngine.Time.deltaTime));
			// A wave starts when 3 or fewer zumbi objects remain, or when longwaveconter passes
			// 120; which condition fired decides canlongwave.
			if (this.zsinscene.Length <= 3 || !(this.longwaveconter <= 120))
			{
				if (this.zsinscene.Length <= 3)
				{
					this.canlongwave = true;
				}
				else
				{
					this.canlongwave = false;
				}
				this.wave++;
				this.matchdata.networkView.RPC("syncwave", UnityEngine.RPCMode.All, new object[]
				{
					this.wave
				});
				this.longwaveconter = 0;
				this.spreadchat(("Wave " + this.wave + " started!"), 5);
				this.zspawncont = 0;
				for (ir = 0; ir < this.spawners; ir++)
				{
					if (this.everybodyspawners[ir] != null)
					{
						this.everybodyspawners[ir].networkView.RPC("servermessage", UnityEngine.RPCMode.All, new object[]
						{
							("Wave " + this.wave)
						});
					}
				}
				// Spawns up to zminforwave + wave - 1 enemies and stops early at zsmax, because
				// zsinscene is re-queried after each spawn.
				for (ir = 0; ir < (this.zminforwave + (this.wave - 1)); ir++)
				{
					if (this.zsinscene.Length < this.zsmax)
					{
						if (this.zspawnpoints.Length > 0)
						{
							zspaw = UnityEngine.Random.Range(0, this.zspawnpoints.Length);
						}
						spawnx = (this.zspawnpoints[zspaw].transform.position.x + UnityEngine.Random.Range(-(this.zspawnpoints[zspaw].transform.localScale.x / 2), (this.zspawnpoints[zspaw].transform.localScale.x / 2)));
						spawnz = (this.zspawnpoints[zspaw].transform.position.z + UnityEngine.Random.Range(-(this.zspawnpoints[zspaw].transform.localScale.z / 2), (this.zspawnpoints[zspaw].transform.localScale.z / 2)));
						// This copy runs sc_zumbi with physics enabled, while the online
						// controller component is switched off.
						cur = ((UnityEngine.Transform)(UnityEngine.Network.Instantiate(this.zumbifab, new UnityEngine.Vector3(spawnx, (this.zspawnpoints[zspaw].transform.position.y + 1.28f), spawnz), this.zumbifab.rotation, 5)));
						cur.rigidbody.isKinematic = false;
						((sc_zumbionlinecontroller)cur.GetComponent(typeof(sc_zumbionlinecontroller))).enabled = false;
						((sc_zumbi)cur.GetComponent(typeof(sc_zumbi))).enabled = true;
						((sc_zumbi)cur.GetComponent(typeof(sc_zumbi))).gamecontrol = this.gamecontrol;
						((sc_zumbi)cur.GetComponent(typeof(sc_zumbi))).matchcontrol = this.transform;
						((sc_zumbi)cur.GetComponent(typeof(sc_zumbi))).headlife = (((sc_zumbi)cur.GetComponent(typeof(sc_zumbi))).headlife + (4 * (this.wave - 1)));
						((sc_life)cur.GetComponent(typeof(sc_life))).quantia = (((sc_life)cur.GetComponent(typeof(sc_life))).quantia + (10 * (this.wave - 1)));
						((sc_zumbi)cur.GetComponent(typeof(sc_zumbi))).dmgmin = (((sc_zumbi)cur.GetComponent(typeof(sc_zumbi))).dmgmin + (0.5f * (this.wave - 1)));
						((sc_zumbi)cur.GetComponent(typeof(sc_zumbi))).dmgmax = (((sc_zumbi)cur.GetComponent(typeof(sc_zumbi))).dmgmax + (0.5f * (this.wave - 1)));
						((sc_zumbi)cur.GetComponent(typeof(sc_zumbi))).walkspeed = (((sc_zumbi)cur.GetComponent(typeof(sc_zumbi))).walkspeed + (0.06f * (this.wave - 1)));
						if (!(((sc_zumbi)cur.GetComponent(typeof(sc_zumbi))).walkspeed <= 6))
						{
							((sc_zumbi)cur.GetComponent(typeof(sc_zumbi))).walkspeed = 6;
						}
						wpaw = UnityEngine.Random.Range(0, this.backpackprobmax);
						if (wpaw < this.backpackprobmin)
						{
							((sc_zumbi)cur.GetComponent(typeof(sc_zumbi))).carryitem = true;
						}
						// Places the terra prefab 1.75 below the new enemy, with the enemy's
						// rotation.
						UnityEngine.Network.Instantiate(this.terra, new UnityEngine.Vector3(cur.position.x, (cur.position.y - 1.75f), cur.position.z), cur.rotation, 4);
						this.zspawncont = 0;
						this.zsinscene = UnityEngine.GameObject.FindGameObjectsWithTag("zumbi");
					}
				}
			}
			// Match clock: timecont grows 1000 per second, and each full 1000 adds one second.
			// Subtracting 1000 instead of zeroing keeps the remainder, e.g. 1016 leaves 16 toward
			// the next second.
			if (!this.gameended)
			{
				this.timecont = (this.timecont + (1000 * UnityEngine.Time.deltaTime));
				if (!(this.timecont <= 1000))
				{
					this.second++;
					if (this.second >= 60)
					{
						this.minute++;
						this.second = (this.second - 60);
					}
					this.increasesecs++;
					if (this.increasesecs > this.secstoincrease)
					{
						this.zspawnrate = (this.zspawnrate + this.rateincrease);
						this.increasesecs = 0;
					}
					this.timecont = (this.timecont - 1000);
				}
			}
			// The match ends once no Player-tagged objects exist; nothing in this class clears
			// gameended again.
			this.playersinscene = UnityEngine.GameObject.FindGameObjectsWithTag("Player");
			if (this.playersinscene.Length == 0)
			{
				this.gameended = true;
			}
		}
		if (this.gameended)
		{
			// Waits 4 seconds (100 per second past 400). After that, every frame sends endgame
			// with kills and survival time through each remote spawner, buffered so peers that
			// connect later also receive it.
			this.endconter = (this.endconter + (100 * UnityEngine.Time.deltaTime));
			if (!(this.endconter <= 400))
			{
				for (ir = 0; ir < this.spawners; ir++)
				{
					if (this.everybodyspawners[ir] != null && !this.everybodyspawners[ir].networkView.isMine)
					{
						this.everybodyspawners[ir].networkView.RPC("endgame", UnityEngine.RPCMode.OthersBuffered, new object[]
						{
							((sc_matchdata)this.matchdata.GetComponent(typeof(sc_matchdata))).zombieskilled,
							((sc_matchdata)this.matchdata.GetComponent(typeof(sc_matchdata))).seconds,
							((sc_matchdata)this.matchdata.GetComponent(typeof(sc_matchdata))).minutes
						});
					}
				}
				this.endgameconter = (this.endgameconter + (1000 * UnityEngine.Time.deltaTime));
				// Local wrap-up runs after 3 more seconds at the default secstoendgame, or at once
				// when one spawner or none is left. It stores score and survival time, detaches
				// the camera, adds this player's match money to the total, saves and loads scene
				// index 2.
				if (this.endgameconter > (1000 * this.secstoendgame) || this.spawners <= 1)
				{
					UnityEngine.Screen.showCursor = true;
					UnityEngine.Screen.lockCursor = false;
					((sc_gamecontrol)this.gamecontrol.GetComponent(typeof(sc_gamecontrol))).lastscore = ((sc_matchdata)this.matchdata.GetComponent(typeof(sc_matchdata))).zombieskilled;
					((sc_gamecontrol)this.gamecontrol.GetComponent(typeof(sc_gamecontrol))).timesurvivedsecs = ((sc_matchdata)this.matchdata.GetComponent(typeof(sc_matchdata))).seconds;
					((sc_gamecontrol)this.gamecontrol.GetComponent(typeof(sc_gamecontrol))).timesurvivedmins = ((sc_matchdata)this.matchdata.GetComponent(typeof(sc_matchdata))).minutes;
					((sc_gamecontrol)this.gamecontrol.GetComponent(typeof(sc_gamecontrol))).cam.parent = null;
					((sc_gamecontrol)this.gamecontrol.GetComponent(typeof(sc_gamecontrol))).cam.localPosition = UnityEngine.Vector3.zero;
					((sc_gamecontrol)this.gamecontrol.GetComponent(typeof(sc_gamecontrol))).cam.localEulerAngles = UnityEngine.Vector3.zero;
					((sc_gamecontrol)this.gamecontrol.GetComponent(typeof(sc_gamecontrol))).disconecplease = true;
					((sc_gamecontrol)this.gamecontrol.GetComponent(typeof(sc_gamecontrol))).gamestate = 12;
					((sc_gamecontrol)this.gamecontrol.GetComponent(typeof(sc_gamecontrol))).money = (((sc_gamecontrol)this.gamecontrol.GetComponent(typeof(sc_gamecontrol))).money + ((sc_spawner)this.myspawner.GetComponent(typeof(sc_spawner))).money);
					((sc_gamecontrol)this.gamecontrol.GetComponent(typeof(sc_gamecontrol))).lastaccmoney = ((sc_spawner)this.myspawner.GetComponent(typeof(sc_spawner))).money;
					((sc_gamecontrol)this.gamecontrol.GetComponent(typeof(sc_gamecontrol))).save();
					UnityEngine.Application.LoadLevel(2);
				}
			}
		}
		((sc_matchdata)this.matchdata.GetComponent(typeof(sc_matchdata))).minutes = this.minute;
		((sc_matchdata)this.matchdata.GetComponent(typeof(sc_matchdata))).seconds = this.second;
		((sc_matchdata)this.matchdata.GetComponent(typeof(sc_matchdata))).isstarted = this.gamestarted;
	}
	 

	/// <summary>
	/// Has an empty body, so calling it has no effect.
	/// </summary>
	public virtual void Main ()
	{
	}
}
