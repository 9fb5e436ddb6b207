/*
 * Drives one defence tower. It loads the tower's stats and skill data, picks a target each frame,
 * chooses which of two Spine skeletons to show and which animation to play, and deals damage when
 * that animation fires its events. Start attaches ActiveSkill and CompleteSkill to both skeletons'
 * animation states, so Update only starts animations, ActiveSkill turns a Spine event into sounds,
 * spawned projectiles, area effects or direct HP loss, and CompleteSkill reopens the gates for the
 * next animation. Two flags form a handshake between these methods: isCom lets Update start the
 * next animation and isComSkill lets it reroll whether that attack is the skill; starting an
 * animation clears them and completing one sets them again. Behaviour is split by the integer
 * type, which also indexes the skin-name and hero-id tables, and type 10 takes its own path with
 * no upgrade icon, no skins and a fixed range. A type 12 tower can raise other towers' attack
 * through ActiveBuff and DeActiveBuff.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

/// <summary>
/// Start reads the SkeletonAnimation components of head and back, and most Update cases switch
/// between them directly, so both must be assigned for every type; type 10 uses only head.
/// </summary>
public class Tower : MonoBehaviour {

	/// <summary>
	/// Selects the branch in every switch and indexes the rows of arrskins, arrHeroes and
	/// SaveLocalGame.arrTowerLevel; the thirteen table rows cover values 0 to 12, and 10 takes the
	/// special single-skeleton paths.
	/// </summary>
	public int type;
	/// <summary>
	/// Backing fields for the public properties below; CSVReader.getHero receives this Tower, and
	/// Start adds its level bonus on top of whatever mAtkPower and mAtkRange hold after that call.
	/// </summary>
	private float mLevel;
	private float mBuildCost;
	private float mSellPrice;
	private float mAtkPower;
	private float mAtkSpeed;
	private float mAtkRange;
	private float mNormalAtk;
	/// <summary>
	/// Per-level increments, used only in Start, where the stored tower level minus one is
	/// multiplied by them and rounded before being added to attack power and range.
	/// </summary>
	private float mAtkPerLevel;
	private float mSkillPerLevel;
	private float mRangePerLevel;
	
	/// <summary>
	/// Skill id; Start turns it into text with float ToString, so a value of 7 is looked up as "7"
	/// in CSVReader.GetSkill.
	/// </summary>
	private float mSkill;
	/// <summary>
	/// Probability from 0 to 1 that the next attack is the skill; Update compares it with
	/// Random.value, so 0 never picks the skill and 1 or more always does.
	/// </summary>
	private float mSkillper;
	/// <summary>
	/// Outcome of the latest roll. Update picks the skill animation from it, and ActiveSkill,
	/// firing later during that same animation, reads it again to decide what to spawn, so it must
	/// stay unchanged between the two; the isComSkill gate keeps it fixed.
	/// </summary>
	private bool isSkill;
	/// <summary>
	/// Spine skin names, one row per type and one column per upgrade step; UpgradeTower applies
	/// arrskins[type][currentSkin] to both skeletons, so currentSkin has to stay within 0 to 2.
	/// </summary>
	public string[][] arrskins = { new string[] { "baihu lv1", "baihu lv2", "baihu lv3" }, new string[] { "jiansheng lv1", "jiansheng lv2","jiansheng lv3" }, new string[] { "xiongmao lv1","xiongmao lv2","xiongmao lv3" }
	                             			, new string[]{"xiaohei lv1","xiaohei lv2","xiaohei lv3"},new string[]{"shenniu lv1","shenniu lv2","shenniu lv3"}, new string[]{"fengxing lv1","fengxing lv2","fengxing lv3"}
	                             			, new string[]{ "meidusha_lv 1", "meidusha_lv 2", "meidusha_lv 3" }, new string[]{ "lina lv 1", "lina lv 2", "lina lv 3" }, new string[]{"nvm_lv1","nvm_lv2","nvm_lv3"},
	                             new string[]{ "nvm_lv1", "nvm_lv2", "nvm_lv3" }, new string[]{ "nvm_lv1", "nvm_lv2", "nvm_lv3" }, new string[]{ "tini_lv1", "tini_lv2", "tini_lv3" },
	                                 new string[]{ "enchantress_lv1", "enchantress_lv2", "enchantress_lv3" }};
	/// <summary>
	/// Hero ids passed to CSVReader.getHero, indexed the same way as arrskins; type 10 does not use
	/// this table and loads its own id in Start.
	/// </summary>
	public string[][] arrHeroes = { new string[] { "40041", "40042", "40043" }, new string[] { "40011", "40012", "40013" }, new string[] { "40081", "40082", "40083" }
		,new string[]{"40021","40022","40023"},new string[]{"40031","40032","40033"},new string[]{"40071","40072","40073"}
		,new string[]{"40061","40062","40063"}, new string[]{"40051","40052","40053"}, new string[]{"41002","41002","41002"},
		new string[]{"40091","40092","40093"},new string[]{"40111","40112","40113"},new string[]{ "40111", "40112", "40113" },
		new string[]{"40121","40122","40123"}};

	/// <summary>
	/// Current enemy or prop. Update recomputes it every frame, and ActiveSkill and InstanceArrow
	/// read it later, when it may already be null, which is why they check it before use.
	/// </summary>
	GameObject target;

	/// <summary>
	/// Skeleton shown when the target is lower than the tower; back is shown when the target is
	/// level with or above it. Each branch that picks a side activates one and deactivates the
	/// other.
	/// </summary>
	public GameObject head;
	public GameObject back;

	/// <summary>
	/// Cached from head and back in Start, where the event and completion handlers are attached to
	/// their animation states.
	/// </summary>
	private SkeletonAnimation skeletonAnimationHead;
	private SkeletonAnimation skeletonAnimationBack;
	
	public GameObject effect1;
	public GameObject effectSkill;
	public GameObject particleBaiHu;
	/// <summary>
	/// Projectile prefab shared by several types: it is the normal attack for types 3, 5, 6, 7, 9
	/// and 12, and the skill shot for type 0.
	/// </summary>
	public GameObject arrowBaiHu;
	/// <summary>
	/// Holds the last effect1 copy spawned by a type 0 normal attack; each attack overwrites it,
	/// and this class does not destroy it.
	/// </summary>
	private GameObject _effect1;
	
	/// <summary>
	/// Mirrors the last FlipX decision and is read by the type 2 skill to pick spawn offsets. The
	/// head skeleton flips when the target is to the right while the back skeleton flips when it is
	/// to the left, so a true value points to opposite sides for the two skeletons.
	/// </summary>
	public bool isFlip;
	
	public int firstPrice;
	/// <summary>
	/// Upgrade step, used as the column into arrskins and arrHeroes. Start raises it by one through
	/// UpgradeTower, Update shows the upgrade icon only while it is below 2, and the length of a
	/// type 12 buff grows with it.
	/// </summary>
	public int currentSkin;
	/// <summary>
	/// Created in Start and passed to CSVReader.GetSkill; its mDamagePer is the multiplier that
	/// every skill branch in ActiveSkill applies to mAtkPower.
	/// </summary>
	private Skill skillLocal;
	/// <summary>
	/// True once the running animation has completed, set by CompleteSkill, so Update may start a
	/// new one; every branch that starts an animation clears it, which keeps Update from restarting
	/// that animation on each frame.
	/// </summary>
	bool isCom;
	/// <summary>
	/// True when Update may roll isSkill again; it is cleared right after a roll and whenever an
	/// attack starts, and only attack, skill and a few idle completions in CompleteSkill set it
	/// back.
	/// </summary>
	bool isComSkill;
	/// <summary>
	/// Arrows fired so far in the current type 5 volley; InstanceArrow resets it to 0 after the
	/// fifth arrow or when the target is lost.
	/// </summary>
	int countArrow;
	/// <summary>
	/// First object tagged "Update", found once in Start; DestroyThis hides it through its
	/// UpgradePanel component.
	/// </summary>
	GameObject updatePanel;
	public int currentLevel;
	/// <summary>
	/// Optional visual switched on by ActiveBuff and off by DeActiveBuff; both calls accept it
	/// being null.
	/// </summary>
	public GameObject effectBuff;
	/// <summary>
	/// Buff length in seconds, written by a type 12 tower immediately before it calls ActiveBuff on
	/// this tower.
	/// </summary>
	public float timeBuff;
	/// <summary>
	/// Created in Start only when type is not 10, and every use in Update sits behind the same type
	/// check.
	/// </summary>
	GameObject upgradeIcon;
	/// <summary>
	/// Whether mAtkPower currently includes the 1.3 buff multiplier; it keeps repeated buffs from
	/// stacking and lets DeActiveBuff undo exactly one.
	/// </summary>
	bool isBuffDamage;

	/// <summary>
	/// These properties pass straight through to the m-prefixed fields with no checks, so any
	/// caller, including CSVReader, can store any value, negative ones included.
	/// </summary>
	[SerializeField]
	public float level
	{
		set{ mLevel = value;}
		get{return mLevel;}
	}
	[SerializeField]
	public float buildCost
	{
		set{ mBuildCost = value;}
		get{return mBuildCost;}
	}
	[SerializeField]
	public float sellPrice
	{
		set{ mSellPrice = value;}
		get{return mSellPrice;}
	}
	/// <summary>
	/// Shares storage with mAtkPower, which the damage code in ActiveSkill reads directly and the
	/// buff scales, so a value set here is what the next hit uses.
	/// </summary>
	[SerializeField]
	public float atkPower
	{
		set{ mAtkPower = value;}
		get{return mAtkPower;}
	}
	[SerializeField]
	public float atkSpeed
	{
		set{ mAtkSpeed = value;}
		get{return mAtkSpeed;}
	}
	/// <summary>
	/// Compared with plain centre distances in Update and ActiveSkill, with a size allowance
	/// subtracted first for Props targets; type 10 overwrites it with 300 on every frame.
	/// </summary>
	[SerializeField]
	public float atkRange
	{
		set{ mAtkRange = value;}
		get{return mAtkRange;}
	}
	[SerializeField]
	public float normalAtk
	{
		set{ mNormalAtk = value;}
		get{return mNormalAtk;}
	}

	[SerializeField]
	public float AtkPerLevel
	{
		set{ mAtkPerLevel = value;}
		get{return mAtkPerLevel;}
	}
	[SerializeField]
	public float SkillPerLevel
	{
		set{ mSkillPerLevel = value;}
		get{return mSkillPerLevel;}
	}
	[SerializeField]
	public float RangePerLevel
	{
		set{ mRangePerLevel = value;}
		get{return mRangePerLevel;}
	}

	/// <summary>
	/// Read only in Start as the id for CSVReader.GetSkill, so changing it later does not reload
	/// skillLocal.
	/// </summary>
	[SerializeField]
	public float skill
	{
		set{ mSkill = value;}
		get{return mSkill;}
	}
	[SerializeField]
	public float skillPer
	{
		set{ mSkillper = value;}
		get{return mSkillper;}
	}

	// Use this for initialization
	void Start () {
		// The upgrade icon is loaded from Resources at Effect/iconUpgrade, parented to the tower
		// at local position (0,65,-17) and kept hidden until Update sees enough gold; type 10
		// never gets one.
		if(type != 10){
			GameObject towerLoadUpgradeIcon = Resources.Load ("Effect/iconUpgrade") as GameObject;
			upgradeIcon = (GameObject)Instantiate (towerLoadUpgradeIcon, transform.position, towerLoadUpgradeIcon.transform.rotation);
			upgradeIcon.transform.parent = gameObject.transform;
			upgradeIcon.transform.localPosition = new Vector3 (0, 65, -17);
			upgradeIcon.SetActive (false);
		}
		// Looked up once here and kept for DestroyThis.
		updatePanel = GameObject.FindGameObjectWithTag ("Update");
		countArrow = 0;
		skillLocal = new Skill ();
		// Event drives damage through ActiveSkill and Complete drives the isCom handshake through
		// CompleteSkill; both skeletons need both handlers because either one may be the visible
		// side.
		if(head != null){
			skeletonAnimationHead = head.GetComponent<SkeletonAnimation>();
			skeletonAnimationHead.state.Event += ActiveSkill;
			skeletonAnimationHead.state.Complete += CompleteSkill;
		}

		if(back != null){
			skeletonAnimationBack = back.GetComponent<SkeletonAnimation>();
			skeletonAnimationBack.state.Complete += CompleteSkill;
			skeletonAnimationBack.state.Event += ActiveSkill;
		}
		
		// Runs before the hero data is read, so currentSkin is raised by one first: a prefab value
		// of 0 becomes 1 and the getHero call below reads column 1 of arrHeroes. UpgradeTower also
		// calls getHero itself with that same id.
		UpgradeTower ();

		// Type 10 loads a fixed hero id and no skill data, so skillLocal is never filled for it;
		// its ActiveSkill case uses only mAtkPower.
		if(type != 10){
			CSVReader.getHero (arrHeroes [type] [currentSkin], this);
			CSVReader.GetSkill (skill.ToString (), skillLocal);
		}else
		{
			CSVReader.getHero("41001",this);
		}
		// Both gates start open so the first Update can start an animation and roll for the skill.
		isCom = true;
		isComSkill = true;

		// Level bonus on top of the loaded stats: (stored level - 1) × per-level value, rounded to
		// a whole number. With stored level 3 and AtkPerLevel 2.4 the bonus is RoundToInt(4.8) =
		// 5, and level 1 adds nothing. arrTowerLevel is indexed by type, so type 10 reads its own
		// entry too, although Update later forces its range to 300.
		atkPower += Mathf.RoundToInt ((SaveLocalGame.arrTowerLevel [type] - 1) * mAtkPerLevel);
		atkRange += Mathf.RoundToInt ((SaveLocalGame.arrTowerLevel [type] - 1) * mRangePerLevel);

	}
	
	// Update is called once per frame
	void Update () {
		// The body runs unless isGameOver and isWin are both true, and all of it only while isStop
		// is false.
		if(!GamePlayManager.isGameOver || !GamePlayManager.isWin)
		{
			if(!GamePlayManager.isStop)
			{
				// The icon shows while another upgrade step remains and gold is at least twice the
				// build cost, so a build cost of 150 needs 300 gold; at the last step it stays
				// hidden.
				if(currentSkin < 2 && type != 10)
				{
					if(GamePlayManager.golds >= mBuildCost*2)
					{
						upgradeIcon.SetActive(true);
					}else
					{
						upgradeIcon.SetActive(false);
					}
				}else if(type != 10){
					upgradeIcon.SetActive(false);
				}
			// Targeting and animation run only while the game is not over; otherwise the else
			// branch at the end of Update puts the tower back into idle.
			if(!GamePlayManager.isGameOver){
				// A target chosen through TowerManager takes precedence when it is in reach. Props
				// get a size allowance: a sixth of their rendered width plus height is subtracted
				// from the distance, so a prop 120 wide and 60 tall is accepted up to 230 away
				// with range 200. A non-prop that is out of range leaves target unchanged, while
				// the absence of a TowerManager target clears it.
				if(TowerManager.isTarget && TowerManager._target != null)
				{
					if(TowerManager._target.CompareTag("Props"))
					{
						if(Vector3.Distance(TowerManager._target.transform.position, gameObject.transform.position)-((TowerManager._target.GetComponent<Renderer>().bounds.size.y+TowerManager._target.GetComponent<Renderer>().bounds.size.x)/6) > mAtkRange)
						{
							target = null;
						}else
						{
							target = TowerManager._target;
						}
					}else
						if(Vector3.Distance(TowerManager._target.transform.position, gameObject.transform.position)<mAtkRange)
						{
							target = TowerManager._target;
						}

				}else
				{
					target = null;
				}
				// One roll per attack cycle: Random.value lies in [0,1], so skillPer 0.25 makes
				// about a quarter of attacks the skill. The flag is cleared at once so the outcome
				// stays fixed until CompleteSkill reopens it.
				if(isComSkill)
				{
					float chance = Random.value;
					if(chance<skillPer)
					{
						isSkill = true;
					}else
					{
						isSkill = false;
					}
					isComSkill = false;
				}

				// With no target, the first non-null enemy in arrEnemies strictly closer than the
				// range is taken; list order decides, not distance, and the null check skips
				// destroyed entries.
				if(GamePlayManager.arrEnemies.Count>0&&target==null)
				{
					foreach (GameObject e in GamePlayManager.arrEnemies)
					{
						if (e != null)
						{
							if(Vector3.Distance(e.transform.position, gameObject.transform.position)<mAtkRange && target == null)
							{
								target = e;
							}
						}
					}
				}else if (target != null)
				{
					// An existing target is kept while in range. A prop that leaves range is
					// simply dropped; an enemy that leaves range is dropped, isCom is reopened so
					// the next animation can turn toward a new target, and the list is rescanned
					// the same way as above.
					if(target.CompareTag("Props"))
					{
						if(Vector3.Distance(target.transform.position, gameObject.transform.position)-((target.GetComponent<Renderer>().bounds.size.y+target.GetComponent<Renderer>().bounds.size.x)/6) > mAtkRange)
						{
							target = null;
						}
					}else
						if (Vector3.Distance(target.transform.position, gameObject.transform.position) > mAtkRange)
						{
							target = null;
							isCom = true;
							foreach (GameObject e in GamePlayManager.arrEnemies)
							{
								if (e != null)
								{
									if(Vector3.Distance(e.transform.position, gameObject.transform.position)<mAtkRange && target == null)
									{
										target = e;
									}
								}
							}
						}
				}

				// Per-type animation choice. The shared pattern is: with no target, play idle;
				// otherwise, once isCom is set, show head when the target is lower than the tower
				// and back otherwise, flip toward it, and start the attack or skill animation. The
				// normal attack starts only if it is not already on track 0, while the skill
				// animation is restarted unconditionally; either way isCom and isComSkill are
				// cleared so nothing restarts until CompleteSkill.
				switch (type) {
					// Type 0 has no separate skill animation, since ActiveSkill alone decides from
					// isSkill what to spawn; it sets double playback speed when going idle, and
					// its idle name is capitalised.
					case 0:

						if (target == null) {
						if (isCom) {
							head.SetActive (true);
							back.SetActive (false);
							skeletonAnimationHead.GetComponent<SkeletonAnimation> ().timeScale = 2f;
							skeletonAnimationBack.GetComponent<SkeletonAnimation> ().timeScale = 2f;
							skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
							skeletonAnimationHead.AnimationName = "Dung im";
							skeletonAnimationHead.GetComponent<SkeletonAnimation> ().loop = true;
							isCom = false;
						}
						} else if (target != null) {
							if (isCom) {
								if (target.transform.position.y < gameObject.transform.position.y) {
										head.SetActive (true);
										back.SetActive (false);
										if (target.transform.position.x > gameObject.transform.position.x) {
											skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.FlipX = true;
											isFlip = true;
									} else {
									skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.FlipX = false;
											isFlip = false;
									}
										// GetCurrent(0) reads the animation already on track 0, so
										// the skeleton has to be playing something when this
										// branch is reached.
										if (skeletonAnimationHead.state.GetCurrent (0).animation.name != "Attack1") {
										// Type 0 also clears every track before switching, which
										// the other types do not.
										skeletonAnimationHead.GetComponent<SkeletonAnimation> ().state.ClearTracks ();
										skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
										skeletonAnimationHead.AnimationName = "Attack1";
											isCom = false;
											isComSkill = false;
										}
										
								} else {
										back.SetActive (true);
										head.SetActive (false);
									if (target.transform.position.x > gameObject.transform.position.x) {
										skeletonAnimationBack.GetComponent<SkeletonAnimation> ().skeleton.FlipX = false;
											isFlip = false;
									} else {
									skeletonAnimationBack.GetComponent<SkeletonAnimation> ().skeleton.FlipX = true;
											isFlip = true;
									}
										if (skeletonAnimationBack.state.GetCurrent (0).animation.name != "attack bei") {
										skeletonAnimationBack.GetComponent<SkeletonAnimation> ().state.ClearTracks ();
										skeletonAnimationBack.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
											skeletonAnimationBack.AnimationName = "attack bei";
											isCom = false;
											isComSkill = false;
										}
								}
							}
						}
						break;
					// Type 1 sets idle on every frame without a target instead of waiting for
					// isCom; its head and back normal attacks are spelled differently, and
					// ActiveSkill accepts both spellings.
					case 1:

						if (target == null) {
							head.SetActive (true);
							back.SetActive (false);
							skeletonAnimationHead.AnimationName = "dung im";
							skeletonAnimationHead.GetComponent<SkeletonAnimation> ().loop = true;
							isCom = false;
						} else if (target != null) {
							if (isCom) {
								if (target.transform.position.y < gameObject.transform.position.y) {
									head.SetActive (true);
									back.SetActive (false);
									if (target.transform.position.x > gameObject.transform.position.x) {
										skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.FlipX = true;
										isFlip = true;
									} else {
										skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.FlipX = false;
										isFlip = false;
									}
									if (!isSkill) {
										if (skeletonAnimationHead.state.GetCurrent (0).animation.name!="attack1") {
											
											skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
											skeletonAnimationHead.AnimationName = "attack1";
											isCom = false;
											isComSkill = false;
										}
									} else {
										skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
										skeletonAnimationHead.AnimationName = "attack 2";
										isCom = false;
										isComSkill = false;
									}
								} else {
									back.SetActive (true);
									head.SetActive (false);
									if (target.transform.position.x > gameObject.transform.position.x) {
										skeletonAnimationBack.GetComponent<SkeletonAnimation> ().skeleton.FlipX = false;
										isFlip = false;
									} else {
										skeletonAnimationBack.GetComponent<SkeletonAnimation> ().skeleton.FlipX = true;
										isFlip = true;
									}
									if (!isSkill) {
										if (skeletonAnimationBack.state.GetCurrent (0).animation.name!="attack 1") {
											skeletonAnimationBack.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
											skeletonAnimationBack.AnimationName = "attack 1";
											isCom = false;
											isComSkill = false;
										}
									} else {
										skeletonAnimationBack.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
										skeletonAnimationBack.AnimationName = "attack 2";
										isCom = false;
										isComSkill = false;
									}
								}
							}
						}
						break;
					// Type 2 switches to idle only when the head is not already on it, so idle is
					// not restarted each frame.
					case 2:
						if(target == null)
						{
						head.SetActive (true);
						back.SetActive (false);
							if (skeletonAnimationHead!=null&&skeletonAnimationHead.AnimationName != "dung im") {
							skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
								skeletonAnimationHead.AnimationName = "dung im";
							skeletonAnimationHead.GetComponent<SkeletonAnimation> ().loop = true;
							}
							isCom = false;
						}else if(target != null)
						{
							if(isCom)
							{
								if (target.transform.position.y < gameObject.transform.position.y) {
									head.SetActive (true);
									back.SetActive (false);
									if (target.transform.position.x > gameObject.transform.position.x) {
										skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.FlipX = true;
										isFlip = true;
									} else {
										skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.FlipX = false;
										isFlip = false;
									}
									if (!isSkill) {
										if (skeletonAnimationHead.state.GetCurrent (0).animation.name!="attack 1") {
											skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
											skeletonAnimationHead.AnimationName = "attack 1";
											isCom = false;
											isComSkill = false;
										}
									} else {
										skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
										skeletonAnimationHead.AnimationName = "attack 2";
										isCom = false;
										isComSkill = false;
									}
								} else {
									back.SetActive (true);
									head.SetActive (false);
									if (target.transform.position.x > gameObject.transform.position.x) {
										skeletonAnimationBack.GetComponent<SkeletonAnimation> ().skeleton.FlipX = false;
										isFlip = false;
									} else {
										skeletonAnimationBack.GetComponent<SkeletonAnimation> ().skeleton.FlipX = true;
										isFlip = true;
									}
									if (!isSkill) {
										if (skeletonAnimationBack.state.GetCurrent (0).animation.name!="attack 1") {
											skeletonAnimationBack.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
											skeletonAnimationBack.AnimationName = "attack 1";
											isCom = false;
											isComSkill = false;
										}
									} else {
										skeletonAnimationBack.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
										skeletonAnimationBack.AnimationName = "attack 2";
										isCom = false;
										isComSkill = false;
									}
								}
							}
						}
						break;

					// Type 3 uses the same animation for attack and skill on each side, so isSkill
					// changes only what ActiveSkill spawns.
					case 3:
						if (target == null) {
							if(isCom)
							{
								head.SetActive (true);
								back.SetActive (false);
								skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
								skeletonAnimationHead.AnimationName = "dung im";
								isCom = false;
							}
						}else if(target != null)
						{
							if(isCom)
							{
								if (target.transform.position.y < gameObject.transform.position.y) {
									head.SetActive (true);
									back.SetActive (false);
									if (target.transform.position.x > gameObject.transform.position.x) {
										skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.FlipX = true;
										isFlip = true;
									} else {
										skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.FlipX = false;
										isFlip = false;
									}
									if (!isSkill) {
										if (skeletonAnimationHead.state.GetCurrent (0).animation.name != "attack") {
											skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
											skeletonAnimationHead.AnimationName = "attack";
											isCom = false;
											isComSkill = false;
										}
									} else {
										skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
										skeletonAnimationHead.AnimationName = "attack";
										isCom = false;
										isComSkill = false;
									}
								} else {
									back.SetActive (true);
									head.SetActive (false);
									if (target.transform.position.x > gameObject.transform.position.x) {
										skeletonAnimationBack.GetComponent<SkeletonAnimation> ().skeleton.FlipX = false;
										isFlip = false;
									} else {
										skeletonAnimationBack.GetComponent<SkeletonAnimation> ().skeleton.FlipX = true;
										isFlip = true;
									}
									if (!isSkill) {
										if (skeletonAnimationBack.state.GetCurrent (0).animation.name!="animation") {
											skeletonAnimationBack.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
											skeletonAnimationBack.AnimationName = "animation";
											isCom = false;
											isComSkill = false;
										}
									} else {
										skeletonAnimationBack.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
										skeletonAnimationBack.AnimationName = "animation";
										isCom = false;
										isComSkill = false;
									}
								}
							}
						}
						break;
					// Type 4 resets to the setup pose and idle on every frame without a target.
					case 4:
						if (target == null) {
							head.SetActive (true);
							back.SetActive (false);
							skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
							skeletonAnimationHead.AnimationName = "dung im";
							isCom = false;
						} else if (target != null) {
							if (isCom) {
								if (target.transform.position.y < gameObject.transform.position.y) {
									head.SetActive (true);
									back.SetActive (false);
									if (target.transform.position.x > gameObject.transform.position.x) {
										skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.FlipX = true;
										isFlip = true;
									} else {
										skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.FlipX = false;
										isFlip = false;
									}
									if (!isSkill) {
										if (skeletonAnimationHead.state.GetCurrent (0).animation.name != "attack 1") {
											skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
											skeletonAnimationHead.AnimationName = "attack 1";
											isCom = false;
											isComSkill = false;
										}
									} else {
										skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
										skeletonAnimationHead.AnimationName = "attack 2";
										isCom = false;
										isComSkill = false;
									}
								} else {
									back.SetActive (true);
									head.SetActive (false);
									if (target.transform.position.x > gameObject.transform.position.x) {
										skeletonAnimationBack.GetComponent<SkeletonAnimation> ().skeleton.FlipX = false;
										isFlip = false;
									} else {
										skeletonAnimationBack.GetComponent<SkeletonAnimation> ().skeleton.FlipX = true;
										isFlip = true;
									}
									if (!isSkill) {
										if (skeletonAnimationBack.state.GetCurrent (0).animation.name != "attack 1") {
											skeletonAnimationBack.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
											skeletonAnimationBack.AnimationName = "attack 1";
											isCom = false;
											isComSkill = false;
										}
									} else {
										skeletonAnimationBack.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
										skeletonAnimationBack.AnimationName = "attack 2";
										isCom = false;
										isComSkill = false;
									}
								}
							}
						}
						break;
					case 5:
						if (target == null) {
							if(isCom)
							{
								head.SetActive (true);
								back.SetActive (false);
								skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
								skeletonAnimationHead.AnimationName = "dung im";
								isCom = false;
							}
						}else if(target != null)
						{
							if(isCom)
							{
								if (target.transform.position.y < gameObject.transform.position.y) {
									head.SetActive (true);
									back.SetActive (false);
									if (target.transform.position.x > gameObject.transform.position.x) {
										skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.FlipX = true;
										isFlip = true;
									} else {
										skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.FlipX = false;
										isFlip = false;
									}
									if (!isSkill) {
										if (skeletonAnimationHead.state.GetCurrent (0).animation.name != "attack") {
											skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
											skeletonAnimationHead.AnimationName = "attack";
											isCom = false;
											isComSkill = false;
										}
									} else {
										skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
										skeletonAnimationHead.AnimationName = "attack2";
										isCom = false;
										isComSkill = false;
									}
								} else {
									back.SetActive (true);
									head.SetActive (false);
									if (target.transform.position.x > gameObject.transform.position.x) {
										skeletonAnimationBack.GetComponent<SkeletonAnimation> ().skeleton.FlipX = false;
										isFlip = false;
									} else {
										skeletonAnimationBack.GetComponent<SkeletonAnimation> ().skeleton.FlipX = true;
										isFlip = true;
									}
									if (!isSkill) {
										if (skeletonAnimationBack.state.GetCurrent (0).animation.name != "attack") {
											skeletonAnimationBack.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
											skeletonAnimationBack.AnimationName = "attack";
											isCom = false;
											isComSkill = false;
										}
									} else {
										skeletonAnimationBack.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
										skeletonAnimationBack.AnimationName = "attack2";
										isCom = false;
										isComSkill = false;
									}
								}
							}
						}
						break;
					// Type 6 goes idle only when a skeleton is not already idle and isCom is set;
					// its head and back skill animations have different names, and ActiveSkill
					// listens for both.
					case 6:
						if (target == null) {
							if (skeletonAnimationHead.AnimationName != "dung im" || skeletonAnimationBack.AnimationName != "dung im") {
								if (isCom) {
									head.SetActive (true);
									back.SetActive (false);
									skeletonAnimationHead.AnimationName = "dung im";
									isCom = false;
								}
							}
						}
						else if (target != null) {
							if (isCom) {
								if (target.transform.position.y < gameObject.transform.position.y) {
									head.SetActive (true);
									back.SetActive (false);
									if (target.transform.position.x > gameObject.transform.position.x) {
										skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.FlipX = true;
										isFlip = true;
									} else {
										skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.FlipX = false;
										isFlip = false;
									}
									if (!isSkill) {
										if (skeletonAnimationHead.state.GetCurrent (0).animation.name != "attack") {
											skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
											skeletonAnimationHead.AnimationName = "attack";
											isCom = false;
											isComSkill = false;
										}
									} else {
										skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
										skeletonAnimationHead.AnimationName = "until";
										isCom = false;
										isComSkill = false;
									}
								} else {
									back.SetActive (true);
									head.SetActive (false);
									if (target.transform.position.x > gameObject.transform.position.x) {
										skeletonAnimationBack.GetComponent<SkeletonAnimation> ().skeleton.FlipX = false;
										isFlip = false;
									} else {
										skeletonAnimationBack.GetComponent<SkeletonAnimation> ().skeleton.FlipX = true;
										isFlip = true;
									}
									if (!isSkill) {
										if (skeletonAnimationBack.state.GetCurrent (0).animation.name != "attack") {
											skeletonAnimationBack.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
											skeletonAnimationBack.AnimationName = "attack";
											isCom = false;
											isComSkill = false;
										}
									} else {
										skeletonAnimationBack.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
										skeletonAnimationBack.AnimationName = "ulti";
										isCom = false;
										isComSkill = false;
									}
								}
							}
						}
						break;
					case 7:
						if (target == null) {
							if(isCom)
							{
								head.SetActive (true);
								back.SetActive (false);
								skeletonAnimationHead.AnimationName = "dung im";
								isCom = false;
							}
						}else if(target != null)
						{
							if(isCom)
							{
								if (target.transform.position.y < gameObject.transform.position.y) {
									head.SetActive (true);
									back.SetActive (false);
									if (target.transform.position.x > gameObject.transform.position.x) {
										skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.FlipX = true;
										isFlip = true;
									} else {
										skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.FlipX = false;
										isFlip = false;
									}
									if (!isSkill) {
										if (skeletonAnimationHead.state.GetCurrent (0).animation.name != "attack") {
											skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
											skeletonAnimationHead.AnimationName = "attack";
											isCom = false;
											isComSkill = false;
										}
									} else {
										skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
										skeletonAnimationHead.AnimationName = "ulti";
										isCom = false;
										isComSkill = false;
									}
								} else {
									back.SetActive (true);
									head.SetActive (false);
									if (target.transform.position.x > gameObject.transform.position.x) {
										skeletonAnimationBack.GetComponent<SkeletonAnimation> ().skeleton.FlipX = false;
										isFlip = false;
									} else {
										skeletonAnimationBack.GetComponent<SkeletonAnimation> ().skeleton.FlipX = true;
										isFlip = true;
									}
									if (!isSkill) {
										if (skeletonAnimationBack.state.GetCurrent (0).animation.name != "attack") {
											skeletonAnimationBack.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
											skeletonAnimationBack.AnimationName = "attack";
											isCom = false;
											isComSkill = false;
										}
									} else {
										skeletonAnimationBack.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
										skeletonAnimationBack.AnimationName = "ulti";
										isCom = false;
										isComSkill = false;
									}
								}
							}
						}
						break;
					case 9:
						if (target == null) {
							if(isCom)
							{
								head.SetActive (true);
								back.SetActive (false);

								skeletonAnimationHead.AnimationName = "dung im";
								isCom = false;
							}
						}else if(target != null)
						{
							if(isCom)
							{
								if (target.transform.position.y < gameObject.transform.position.y) {
									head.SetActive (true);
									back.SetActive (false);
									if (target.transform.position.x > gameObject.transform.position.x) {
										skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.FlipX = true;
										isFlip = true;
									} else {
										skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.FlipX = false;
										isFlip = false;
									}
									if (!isSkill) {
										if (skeletonAnimationHead.state.GetCurrent (0).animation.name != "attack") {
											skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
											skeletonAnimationHead.AnimationName = "attack";
											isCom = false;
											isComSkill = false;
										}
									} else {
										skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
										skeletonAnimationHead.AnimationName = "ulti";
										isCom = false;
										isComSkill = false;
									}
								} else {
									back.SetActive (true);
									head.SetActive (false);
										if (target.transform.position.x > gameObject.transform.position.x) {
											skeletonAnimationBack.GetComponent<SkeletonAnimation> ().skeleton.FlipX = false;
											isFlip = false;
										} else {
											skeletonAnimationBack.GetComponent<SkeletonAnimation> ().skeleton.FlipX = true;
											isFlip = true;
										}
									if (!isSkill) {
										if (skeletonAnimationBack.state.GetCurrent (0).animation.name != "attack") {
											skeletonAnimationBack.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
											skeletonAnimationBack.AnimationName = "attack";
											isCom = false;
											isComSkill = false;
										}
									} else {
										skeletonAnimationBack.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
										skeletonAnimationBack.AnimationName = "ulti";
										isCom = false;
										isComSkill = false;
									}
								}
							}
						}
						break;
					// Type 10 has a single skeleton: its range is forced to 300 every frame,
					// overriding the loaded value and the level bonus, it plays at 1.5 speed,
					// never shows back, flips only by horizontal position and never plays a skill
					// animation.
					case 10:
						atkRange = 300f;
						skeletonAnimationHead.GetComponent<SkeletonAnimation>().timeScale=1.5f;
						if(target == null && skeletonAnimationHead.AnimationName != "dung im" && isCom)
						{
							skeletonAnimationHead.AnimationName = "dung im";
						}else if(target != null)
						{
						if(isCom)
						{
							if(target.transform.position.x > gameObject.transform.position.x)
							{
								skeletonAnimationHead.GetComponent<SkeletonAnimation>().skeleton.FlipX = true;
								isFlip = true;
							}else
							{
								skeletonAnimationHead.GetComponent<SkeletonAnimation>().skeleton.FlipX = false;
								isFlip = false;
							}
							if(skeletonAnimationHead.state.GetCurrent(0).animation.name != "attack")
							{
								skeletonAnimationHead.GetComponent<SkeletonAnimation>().skeleton.SetToSetupPose();
								skeletonAnimationHead.AnimationName = "attack";
								isCom = false;
							}
						}
						}
						break;
						// Type 11 prefixes its animation names, with a different prefix on the
						// back skeleton; CompleteSkill lists all of them, idle included, so each
						// completion reopens both flags.
						case 11:
						if(target == null)
						{
							if(isCom)
							{
							head.SetActive(true);
							back.SetActive(false);

							skeletonAnimationHead.AnimationName = "tini_dung im";
							isCom = false;
							}
						}else if(target != null)
						{
						if(isCom)
						{
							if (target.transform.position.y < gameObject.transform.position.y) {
									head.SetActive (true);
									back.SetActive (false);
									if (target.transform.position.x > gameObject.transform.position.x) {
										skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.FlipX = true;
										isFlip = true;
									} else {
										skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.FlipX = false;
										isFlip = false;
									}
								if (!isSkill) {
									if (skeletonAnimationHead.state.GetCurrent (0).animation.name != "tini_attack") {
										skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
										skeletonAnimationHead.AnimationName = "tini_attack";
										isCom = false;
										isComSkill = false;
									}
								} else {
									skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
									skeletonAnimationHead.AnimationName = "tini_ulti_1";
									isCom = false;
									isComSkill = false;
								}
								} else {
									back.SetActive (true);
									head.SetActive (false);
								if (target.transform.position.x > gameObject.transform.position.x) {
									skeletonAnimationBack.GetComponent<SkeletonAnimation> ().skeleton.FlipX = false;
									isFlip = false;
									} else {
										skeletonAnimationBack.GetComponent<SkeletonAnimation> ().skeleton.FlipX = true;
									isFlip = true;
									}
								if (!isSkill) {
									if (skeletonAnimationBack.state.GetCurrent (0).animation.name != "Stini_attack") {
										skeletonAnimationBack.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
										skeletonAnimationBack.AnimationName = "Stini_attack";
										isCom = false;
										isComSkill = false;
									}
								} else {
									skeletonAnimationBack.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
									skeletonAnimationBack.AnimationName = "Stini_ulti";
									isCom = false;
									isComSkill = false;
								}
								}
							}
						}
						break;
					// Type 12 follows the same pattern with its own prefix, and CompleteSkill
					// likewise reopens both flags for every one of its names.
					case 12:
						if(target == null)
						{
							if(isCom)
							{
							head.SetActive(true);
							back.SetActive(false);

							skeletonAnimationHead.AnimationName = "enchantress_dung im";
							isCom = false;
							}
						}else if(target != null)
						{
							if(isCom)
							{
										if (target.transform.position.y < gameObject.transform.position.y) {
											head.SetActive (true);
											back.SetActive (false);
											if (target.transform.position.x > gameObject.transform.position.x) {
											skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.FlipX = true;
												isFlip = true;
											} else {
											skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.FlipX = false;
												isFlip = false;
											}
											if (!isSkill) {
												if (skeletonAnimationHead.state.GetCurrent (0).animation.name != "enchantress_attack") {
												skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
													skeletonAnimationHead.AnimationName = "enchantress_attack";
													isCom = false;
													isComSkill = false;
												}
											} else {
											skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
												skeletonAnimationHead.AnimationName = "enchantress_ulti";
												isCom = false;
												isComSkill = false;
											}
										} else {
											back.SetActive (true);
											head.SetActive (false);
												if (target.transform.position.x > gameObject.transform.position.x) {
											skeletonAnimationBack.GetComponent<SkeletonAnimation> ().skeleton.FlipX = false;
													isFlip = false;
												} else {
											skeletonAnimationBack.GetComponent<SkeletonAnimation> ().skeleton.FlipX = true;
													isFlip = true;
												}
											if (!isSkill) {
												if (skeletonAnimationBack.state.GetCurrent (0).animation.name != "enchantress_attack") {
											skeletonAnimationBack.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
													skeletonAnimationBack.AnimationName = "enchantress_attack";
													isCom = false;
													isComSkill = false;
												}
											} else {
											skeletonAnimationBack.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
												skeletonAnimationBack.AnimationName = "enchantress_ulti";
												isCom = false;
												isComSkill = false;
											}
										}
							}
						}
						break;
				}
			}else
		{
				// Game-over reset: every tower except type 10 returns to the head skeleton in
				// idle, and clearing isCom means the targeting branch would wait for that idle
				// animation to complete before starting anything.
				if(type!=10)
			{
				head.SetActive (true);
				back.SetActive (false);
				skeletonAnimationHead.GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
				if (type == 0) {
					skeletonAnimationHead.AnimationName = "Dung im";
					isCom = false;
				} else {
					skeletonAnimationHead.AnimationName = "dung im";
					isCom = false;
				}
			}
		}
			}
	}
	}

	/// <summary>
	/// Spine event handler attached in Start. It compares the animation state's text and the
	/// event's text with names for this type, then uses isSkill, rolled before the animation
	/// started, to choose between the normal hit and the skill. It is gated on the same game-state
	/// flags as Update, so events that arrive while the game is stopped do nothing.
	/// </summary>
	void ActiveSkill(Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		if(!GamePlayManager.isGameOver || !GamePlayManager.isWin)
		{
			if(!GamePlayManager.isStop)
			{
				switch (type) {
				case 0:
					// Acts only for type 0's two attack animations and their "attack" event.
					if (state.ToString () == "Attack1" || state.ToString () == "attack bei") {
						if (e.ToString () == "attack") {
							if (!isSkill) {
								// The normal type 0 attack hits every enemy and every Props-tagged
								// object whose centre is strictly within range, without the size
								// allowance Update gives props, by parenting an effectSkill copy
								// 60 above each one; the particle copy is removed after 1.5
								// seconds.
								AudioController.Play ("baihu_attack");
								_effect1
										= (GameObject)Instantiate (effect1, 
			new Vector3 (transform.position.x, transform.position.y + 20, transform.position.z), 
			transform.rotation);
								GameObject effectParticleBaiHu = (GameObject)Instantiate (particleBaiHu, 
																	new Vector3 (transform.position.x, transform.position.y + 20, transform.position.z), 
																	transform.rotation);
								Destroy (effectParticleBaiHu, 1.5f);
								foreach (GameObject g in GamePlayManager.arrEnemies) {
									if (g != null) {
										if (Vector3.Distance (g.transform.position, gameObject.transform.position) < mAtkRange) {
											GameObject obj = (GameObject)Instantiate (effectSkill, 
	                                                                          new Vector3 (g.transform.position.x, g.transform.position.y + 60, 0), 
			transform.rotation);
											obj.transform.parent = g.transform;
											obj.GetComponent<Skill> ().mDamage = mAtkPower;
											obj.GetComponent<Skill> ().hasEffect = true;
										}
									}
								}
								GameObject[] arrProps = GameObject.FindGameObjectsWithTag ("Props");
								foreach (GameObject g in arrProps) {
								if (g != null) {
									if (Vector3.Distance (g.transform.position, gameObject.transform.position) < mAtkRange) {
										GameObject obj = (GameObject)Instantiate (effectSkill, 
			                                                                          new Vector3 (g.transform.position.x, g.transform.position.y + 60, 0), 
																		  transform.rotation);
											obj.transform.parent = g.transform;
											obj.GetComponent<Skill> ().mDamage = mAtkPower;
											obj.GetComponent<Skill> ().hasEffect = true;
										}
									}
								}

							} else {
								AudioController.Play ("baihu_skill1");
								if (target != null) {
									Vector3 dir = target.transform.position - transform.position;
									// Rotation that turns the prefab's up direction toward the
									// target: Atan2 gives the angle from +x, and subtracting 90
									// makes +y the forward side. For a target straight to the
									// right the result is 0 - 90 = -90, which turns (0,1) onto
									// (1,0).
									float rotateZ = Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg - 90f;
									GameObject arrow = (GameObject)Instantiate (arrowBaiHu, 
						transform.position, Quaternion.AngleAxis (rotateZ, 
						                                    Vector3.forward));
									// The same rotation applied to (0,1,1); Rigidbody2D.AddForce
									// takes a Vector2, so the z part drops away and the push is
									// 50000 along the aim.
									Vector3 vect3Bullet = Quaternion.AngleAxis (rotateZ, 
						                                                    Vector3.forward) * new Vector3 (0, 1f, 1);
									// Skill damage is attack power times the multiplier from
									// skillLocal, e.g. power 50 and multiplier 2 give 100.
									arrow.GetComponent<Skill> ().mDamage = mAtkPower * skillLocal.mDamagePer;
									arrow.GetComponent<Rigidbody2D> ().AddForce (vect3Bullet * +50000);

								}
							}
						}
					}
					break;
				case 1:
					// Type 1's normal hit is applied directly: an enemy loses mAtkPower / 1.3
					// (power 130 removes 100 HP) while a prop takes the full power through
					// HurtDamage; an object with both components takes both.
					if (state.ToString () == "attack 1" || state.ToString () == "attack1" || state.ToString () == "attack 2") {
						if (e.ToString () == "attack") {
							if (!isSkill) {
								if(target!=null)
								{
									AudioController.Play ("jiansheng_attack");
									if (target.GetComponent<Enemy> () != null) {
										target.GetComponent<Enemy> ().mHp -= mAtkPower / 1.3f;
									}
									if (target.GetComponent<PropMap> () != null) {
										target.GetComponent<PropMap> ().HurtDamage (mAtkPower);
									}

								}
							} else {
								AudioController.Play ("jiansheng_skill");
								// The skill spawns an effect 20 above the tower carrying the
								// scaled damage, removed after 1.5 seconds.
								GameObject effectSkillJS = (GameObject)Instantiate (effectSkill, new Vector3 (transform.position.x, transform.position.y + 20, transform.position.z), 
																		  transform.rotation);
								effectSkillJS.GetComponent<Skill> ().mDamage = mAtkPower * skillLocal.mDamagePer;
								effectSkillJS.GetComponent<Skill> ().hasEffect = false;
								Destroy (effectSkillJS, 1.5f);
							}
						}
					}
					break;
				case 2:
					if (state.ToString () == "attack 1" || state.ToString () == "attack 2") {
						// Type 2 accepts two event names, and the name also tells the skill which
						// skeleton fired it, because "attack bei" selects the back-side offsets.
						if (e.ToString () == "attack" || e.ToString () == "attack bei") {
							if (!isSkill) {
								if(target!=null)
								{
									AudioController.Play ("Xiongmao_attack");
									// The normal hit effect appears 20 below the target and lives
									// for one second.
									GameObject xiongmaoAttack = (GameObject)Instantiate (effect1, 
																	new Vector3 (target.transform.position.x, target.transform.position.y - 20, target.transform.position.z), 
																	target.transform.rotation);
									xiongmaoAttack.GetComponent<Skill> ().mDamage = mAtkPower;
									xiongmaoAttack.GetComponent<Skill> ().hasEffect = false;
									Destroy (xiongmaoAttack, 1f);
								}
							} else {
								if(target!=null)
								{
									AudioController.Play ("Xiongmao_skill");
									Vector3 dir = target.transform.position - transform.position;
									float rotateZ = Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg - 90f;
									GameObject xiongmaoSkill;
									// The skill spawn point depends on the event and isFlip: the
									// back-side event places it 110 above and either 30 left or 90
									// right, the other event 74 to either side; it lives 0.5
									// seconds.
									if (e.ToString () == "attack bei") {
										if (isFlip) {
											xiongmaoSkill = (GameObject)Instantiate (effectSkill, new Vector3 (transform.position.x - 30, transform.position.y + 110, transform.position.z), 
										Quaternion.AngleAxis (rotateZ, Vector3.forward));
										} else {
											xiongmaoSkill = (GameObject)Instantiate (effectSkill, new Vector3 (transform.position.x + 90, transform.position.y + 110, transform.position.z), 
										Quaternion.AngleAxis (rotateZ, Vector3.forward));
										}
									} else {
										if (!isFlip) {
											xiongmaoSkill = (GameObject)Instantiate (effectSkill, new Vector3 (transform.position.x - 74, transform.position.y + 18, transform.position.z), 
													Quaternion.AngleAxis (rotateZ, Vector3.forward));
										} else {
											xiongmaoSkill = (GameObject)Instantiate (effectSkill, new Vector3 (transform.position.x + 74, transform.position.y - 20, transform.position.z), 
														Quaternion.AngleAxis (rotateZ, Vector3.forward));
										}
									}
									xiongmaoSkill.GetComponent<Skill> ().mDamage = mAtkPower * skillLocal.mDamagePer;
									xiongmaoSkill.GetComponent<Skill> ().hasEffect = false;
									Destroy (xiongmaoSkill, 0.5f);
								}
							}
						}
					}
					break;
				case 3:
					if (state.ToString () == "attack" || state.ToString () == "animation") {
						if (e.ToString () == "attack") {
							if (!isSkill) {
								if(target!=null)
								{
									AudioController.Play ("xiaohei_attack");
									Vector3 dir = target.transform.position - transform.position;
									float rotateZ = Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg - 90f;
									// Homing arrow: target and isFollow hand the steering to the
									// Skill component, and hasSlow and hasDestroy are further
									// flags on it.
									GameObject arrow = (GameObject)Instantiate (arrowBaiHu, transform.position, 
							                                    Quaternion.AngleAxis (rotateZ, 
							                                                    Vector3.forward));
									arrow.GetComponent<Skill> ().mDamage = mAtkPower;
									arrow.GetComponent<Skill> ().target = target;
									arrow.GetComponent<Skill> ().isFollow = true;
									arrow.GetComponent<Skill> ().hasSlow = true;
									arrow.GetComponent<Skill> ().hasDestroy = true;
								}
							} else {
								if(target!=null)
								{
									AudioController.Play ("xiaohei_skill");
									Vector3 dir = target.transform.position - transform.position;
									float rotateZ = Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg - 90f;
									// Pushed with a force of 10000 along the aim and removed after
									// 0.4 seconds whether or not it hits anything.
									GameObject skillXiaohei = (GameObject)Instantiate (effectSkill, transform.position, 
				                                                                  Quaternion.AngleAxis (rotateZ, 
				                                                                              Vector3.forward));

									Vector3 vect3Bullet = Quaternion.AngleAxis (rotateZ, 
				                                                            Vector3.forward) * new Vector3 (0, 1f, 1);
									skillXiaohei.GetComponent<Skill> ().mDamage = mAtkPower * skillLocal.mDamagePer;
									skillXiaohei.GetComponent<Skill> ().hasBack = true;
									skillXiaohei.GetComponent<Rigidbody2D> ().AddForce (vect3Bullet * +10000);
									skillXiaohei.GetComponent<Skill> ().hasDestroy = false;
									Destroy (skillXiaohei, 0.4f);
								}
							}
						}
					}
					break;
				case 4:
					if (state.ToString () == "attack 1" || state.ToString () == "attack 2") {
						if (e.ToString () == "attack") {
							// Both type 4 hits deal 70 percent: the skill does power × multiplier
							// × 0.7 with the stun flag and lasts 1.3 seconds, while the normal hit
							// spawns effect1 at the tower with 0.7 × power and the slow flag.
							if (isSkill) {
								if(target!=null)
								{
									AudioController.Play ("shenniu_skill");
									Vector3 dir = target.transform.position - transform.position;
									float rotateZ = Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg - 90f;
									GameObject skillShenniu = (GameObject)Instantiate (effectSkill, transform.position, 
																		  Quaternion.AngleAxis (rotateZ, 
																		               Vector3.forward));

									skillShenniu.GetComponent<Skill> ().mDamage = mAtkPower * skillLocal.mDamagePer * 0.7f;
									skillShenniu.GetComponent<Skill> ().hasStun = true;
									Destroy (skillShenniu, 1.3f);
								}
							} else {
								if(target!=null)
								{
									AudioController.Play ("shenniu_attack");
									GameObject shenniuAttack = (GameObject)Instantiate (effect1, transform.position, transform.rotation);
									shenniuAttack.GetComponent<Skill> ().mDamage = mAtkPower * 0.7f;
									shenniuAttack.GetComponent<Skill> ().hasSlow = true;
								}
							}
						}
					}
					break;
				case 5:
					if (state.ToString () == "attack" || state.ToString () == "attack2") {
						if (e.ToString () == "attack") {
							if (!isSkill) {
								if(target!=null)
								{
									AudioController.Play ("fengxing_attack");
									// Starts the five-arrow volley in InstanceArrow after 0.05
									// seconds rather than firing a single projectile here.
									Invoke ("InstanceArrow", 0.05f);
								}
							} else {
								if(target!=null)
								{
									AudioController.Play ("fengxing_skill");
									Vector3 dir = target.transform.position - transform.position;
									float rotateZ = Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg - 90f;
									GameObject skillFengxing = (GameObject)Instantiate (effectSkill, transform.position, 
																			   Quaternion.AngleAxis (rotateZ, 
																		               Vector3.forward));

									Vector3 vect3Bullet = Quaternion.AngleAxis (rotateZ, 
				                                            Vector3.forward) * new Vector3 (0, 1f, 1);
									// Skill damage is tripled on top of the multiplier, so power
									// 40 and multiplier 1.5 give 180; the push is 45000.
									skillFengxing.GetComponent<Skill> ().mDamage = mAtkPower * skillLocal.mDamagePer*3;
									skillFengxing.GetComponent<Rigidbody2D> ().AddForce (vect3Bullet * +45000);

								}
							}

						}
					}
					break;
				case 6:
					if (state.ToString () == "attack" || state.ToString () == "until" || state.ToString () == "ulti") {
						if (e.ToString () == "attack" || e.ToString () == "ulti") {
							if (!isSkill) {
								if(target!=null)
								{
									AudioController.Play ("meidusha_attack");
									// The normal attack fires a homing arrow from 30 above the
									// tower at every enemy in range, each aimed with the same
									// Atan2 - 90 rotation, so total damage grows with the number
									// of nearby enemies; props are not included.
									foreach (GameObject g in GamePlayManager.arrEnemies) {
										if (g != null) {
											if (Vector3.Distance (g.transform.position, gameObject.transform.position) < mAtkRange) {
												Vector3 dir = g.transform.position - transform.position;
												float rotateZ = Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg - 90f;
												GameObject arrow = (GameObject)Instantiate (arrowBaiHu, 
										new Vector3 (transform.position.x, transform.position.y + 30, transform.position.z), Quaternion.AngleAxis (rotateZ, 
											Vector3.forward));
								
												arrow.GetComponent<Skill> ().mDamage = mAtkPower;
												arrow.GetComponent<Skill> ().target = g;
												arrow.GetComponent<Skill> ().isFollow = true;
												arrow.GetComponent<Skill> ().hasDestroy = true;
												arrow.GetComponent<Skill> ().hasEffect = true;
											}
										}
									}
								}
							} else {
								if(target!=null)
								{
									AudioController.Play ("meidusha_skill");
									Vector3 dir = target.transform.position - transform.position;
									float rotateZ = Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg - 90f;
									// The skill spawns once at the tower, aimed at the target,
									// with hasMulti set on its Skill component.
									GameObject skill = (GameObject)Instantiate (effectSkill, transform.position, 
								                                                  Quaternion.AngleAxis (rotateZ, 
                                                                              Vector3.forward));
									skill.GetComponent<Skill> ().mDamage = mAtkPower * skillLocal.mDamagePer;
									skill.GetComponent<Skill> ().target = target;
									skill.GetComponent<Skill> ().hasMulti = true;
								}
							}
						}
					}
					break;
				case 7:
					if (state.ToString () == "attack" || state.ToString () == "ulti" || state.ToString () == "ulti") {
						if (e.ToString () == "attack" || e.ToString () == "ulti") {
							if (!isSkill) {
								if(target!=null)
								{
									// Homing arrow with the burning flag at a bullet speed of 800.
									AudioController.Play ("huonv_attack");
									Vector3 dir = target.transform.position - transform.position;
									float rotateZ = Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg - 90f;
									GameObject arrow = (GameObject)Instantiate (arrowBaiHu, 
																		  new Vector3 (transform.position.x, transform.position.y + 30, transform.position.z), Quaternion.AngleAxis (rotateZ, 
																					Vector3.forward));
									arrow.GetComponent<Skill> ().mDamage = mAtkPower;
									arrow.GetComponent<Skill> ().target = target;
									arrow.GetComponent<Skill> ().isFollow = true;
									arrow.GetComponent<Skill> ().hasDestroy = true;
									arrow.GetComponent<Skill> ().hasEffect = true;
									arrow.GetComponent<Skill> ().hasBurning = true;
									arrow.GetComponent<Skill> ().speedBullet = 800;
								}
							} else {
								if(target!=null)
								{
									AudioController.Play ("huonv_skill");
									// The skill lands at the target's x and y with z fixed at -1,
									// keeps the prefab's own rotation, carries stun and burning
									// flags and is removed after 1.5 seconds.
									GameObject skillLina = (GameObject)Instantiate (effectSkill, new Vector3 (target.transform.position.x,
				                                                                     target.transform.position.y, -1f), effectSkill.transform.rotation);
									skillLina.GetComponent<Skill> ().mDamage = mAtkPower * skillLocal.mDamagePer;
									Destroy (skillLina, 1.5f);
									skillLina.GetComponent<Skill> ().hasStun = true;
									skillLina.GetComponent<Skill> ().hasBurning = true;
								}
							}
						}
					}
					break;
				case 9:
						if (state.ToString () == "attack" || state.ToString () == "ulti" || state.ToString () == "ulti") {
						if (e.ToString () == "attack" || e.ToString () == "ulti") {
							// Only the "attack" event acts for type 9, even though "ulti" passes
							// the outer check. The normal hit spawns arrowBaiHu right on the
							// target, once for an Enemy and again for a PropMap, so a target with
							// both gets two; the skill needs no target and spawns an area effect
							// 20 above the tower for 1.5 seconds.
							if (e.ToString () == "attack") {
								if (!isSkill) {
									if(target!=null){
										if (target.GetComponent<Enemy> () != null) {
											GameObject skillNVM = (GameObject)Instantiate (arrowBaiHu, 
										new Vector3 (target.transform.position.x, 
											target.transform.position.y, target.transform.position.z), 
										transform.rotation);
											skillNVM.GetComponent<Skill> ().mDamage = mAtkPower;
											skillNVM.GetComponent<Skill> ().hasEffect = false;
										}
										if (target.GetComponent<PropMap> () != null) {
											GameObject skillNVM = (GameObject)Instantiate (arrowBaiHu, 
										new Vector3 (target.transform.position.x, 
											target.transform.position.y, target.transform.position.z), 
										transform.rotation);
											skillNVM.GetComponent<Skill> ().mDamage = mAtkPower;
											skillNVM.GetComponent<Skill> ().hasEffect = false;
									}
									}
								} else {
										AudioController.Play ("NVM_skill");
										GameObject skillAOE = (GameObject)Instantiate (effectSkill, new Vector3 (transform.position.x, 
								                                                                  transform.position.y + 20, transform.position.z), 
												transform.rotation);
										skillAOE.GetComponent<Skill> ().mDamage = mAtkPower * skillLocal.mDamagePer;
										skillAOE.GetComponent<Skill> ().hasEffect = false;
										Destroy (skillAOE, 1.5f);
	}
						}
						}
						}
					break;
				case 10:
						// Homing shot from 60 above the tower at full power; type 10 has no skill
						// branch.
						if (state.ToString () == "attack" && e.ToString () == "attack" && target != null) {
						AudioController.Play ("xiaohei_attack");
						Vector3 dir = target.transform.position - transform.position;
						float rotateZ = Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg - 90f;
						GameObject skillHero = (GameObject)Instantiate (effectSkill, new Vector3 (transform.position.x, 
					                                                                 transform.position.y + 60, transform.position.z), Quaternion.AngleAxis (rotateZ, 
					                                                                          Vector3.forward));
						skillHero.GetComponent<Skill> ().target = target;
						skillHero.GetComponent<Skill> ().isFollow = true;
						skillHero.GetComponent<Skill> ().mDamage = mAtkPower;
						skillHero.GetComponent<Skill> ().hasEffect = false;
						skillHero.GetComponent<Skill> ().hasDestroy = true;

					}
					break;
				case 11:
					// The normal hit is direct and at full power, unlike type 1's 1.3 divisor. The
					// skill sets a 2 second stun on an effect placed at the tower with z forced to
					// 0.
					if (state.ToString () == "tini_attack" || state.ToString () == "tini_ulti_1" || state.ToString () == "Stini_ulti" || state.ToString () == "Stini_attack") {
						if (e.ToString () == "attack" || e.ToString () == "ulti") {
							if (!isSkill) {
								if(target!=null)
								{
									AudioController.Play ("Tiny_attack");
									if(target.GetComponent<Enemy>()!=null)
									{
										target.GetComponent<Enemy>().mHp -= mAtkPower;
									}
									if(target.GetComponent<PropMap>()!=null)
									{
										target.GetComponent<PropMap>().HurtDamage(mAtkPower);
									}
							}
							}else
						{
								AudioController.Play("Tiny_Skill");
							if (target != null) {
								Vector3 dir = target.transform.position - transform.position;
								float rotateZ = Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg - 90f;
								GameObject skillTiny = (GameObject)Instantiate (effectSkill, new Vector3 (transform.position.x,
												transform.position.y, 0), Quaternion.AngleAxis (rotateZ,
										Vector3.forward));
									skillTiny.GetComponent<Skill> ().mDamage = mAtkPower*skillLocal.mDamagePer;
								skillTiny.GetComponent<Skill> ().hasStun = true;
								skillTiny.GetComponent<Skill> ().timeStun = 2.0f;

							}

						}
					}

					}
					break;
				case 12:
						if (state.ToString () == "enchantress_attack" || state.ToString () == "enchantress_ulti") {
						if (e.ToString () == "attack" || e.ToString () == "ulti") {
							if (!isSkill) {
								// Homing arrow at a bullet speed of 600.
								if(target!=null)
								{
									AudioController.Play ("Enchantress_attack");
									Vector3 dir = target.transform.position - transform.position;
									float rotateZ = Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg - 90f;
									GameObject arrow = (GameObject)Instantiate (arrowBaiHu, 
																		  new Vector3 (transform.position.x, transform.position.y + 30, transform.position.z), Quaternion.AngleAxis (rotateZ, 
																					Vector3.forward));
									arrow.GetComponent<Skill> ().mDamage = mAtkPower;
									arrow.GetComponent<Skill> ().target = target;
									arrow.GetComponent<Skill> ().isFollow = true;
									arrow.GetComponent<Skill> ().hasDestroy = true;
									arrow.GetComponent<Skill> ().hasEffect = true;
									arrow.GetComponent<Skill> ().speedBullet = 600;
								}
							} else {
								AudioController.Play ("Enchantress_skill");
								if(target!=null)
								{
									// The skill buffs every Tower-tagged object within range,
									// bounds included, which counts this tower itself at distance
									// 0, and skips type 10. The length is 5 + 2 × currentSkin
									// seconds, so 5, 7 or 9 for steps 0 to 2, and it is written to
									// timeBuff before ActiveBuff reads it.
									GameObject[] arrTower = GameObject.FindGameObjectsWithTag("Tower");
									foreach(GameObject t in arrTower)
									{
									if(Vector3.Distance(t.transform.position,transform.position)<=mAtkRange)
									{
											if(t.GetComponent<Tower>()!=null && t.GetComponent<Tower>().type != 10)
										{
											t.GetComponent<Tower>().timeBuff = 5 + 2*currentSkin;
										t.GetComponent<Tower>().ActiveBuff();
										}
									}
									}
								}
							}
						}
					}
					break;
				}

			}
		}
	}

	/// <summary>
	/// Multiplies mAtkPower by 1.3 only when no buff is active, so a second buff refreshes the
	/// timer without stacking: 100 becomes 130 and stays 130. Any pending DeActiveBuff is cancelled
	/// and scheduled again for timeBuff seconds, so the buff ends timeBuff after the latest call.
	/// </summary>
	public void ActiveBuff()
	{
		if(!isBuffDamage)
		{
			mAtkPower *= 1.3f;
		}
		isBuffDamage = true;
		CancelInvoke ("DeActiveBuff");
		Invoke ("DeActiveBuff", timeBuff);
		if(effectBuff!=null)
		{
			effectBuff.SetActive(true);
		}
	}

	/// <summary>
	/// Divides by the same 1.3 only while the buff is on, bringing 130 back to 100 up to float
	/// rounding; with no buff active it only hides the effect.
	/// </summary>
	public void DeActiveBuff()
	{
		if(isBuffDamage)
		{
			mAtkPower /= 1.3f;
		}
		isBuffDamage = false;
		if(effectBuff!=null)
		{
			effectBuff.SetActive(false);
		}
	}

	/// <summary>
	/// Advances one upgrade step: currentSkin goes up by one, the hero row for the new column is
	/// reloaded, the tower grows by 10 percent on every axis (two steps give 1.21 times), and both
	/// skeletons take the new skin. The new column must stay within 0 to 2, and type 10 is left
	/// untouched. Start already calls it once, so later calls compound from the scale left after
	/// that.
	/// </summary>
	public void UpgradeTower()
	{
		if(type != 10){
			currentSkin += 1;
			CSVReader.getHero (arrHeroes [type] [currentSkin], this);
			transform.localScale = new Vector3 (transform.localScale.x * 1.1f, transform.localScale.y * 1.1f, transform.localScale.z * 1.1f);
			head.GetComponent<SkeletonAnimation> ().skeleton.SetSkin (arrskins [type] [currentSkin]);
			back.GetComponent<SkeletonAnimation> ().skeleton.SetSkin (arrskins [type] [currentSkin]);
		}
	}

	/// <summary>
	/// Spine completion handler for both skeletons; it fires when an animation finishes and at the
	/// end of each cycle of a looping one. Attack and skill names reopen both isCom and isComSkill,
	/// so the next Update may turn, retarget and reroll; the plain idle names reopen only isCom, so
	/// no reroll happens until an attack completes.
	/// </summary>
	void CompleteSkill(Spine.AnimationState state, int trackIndex, int count){
		if (state.ToString () == "attack1" || state.ToString () == "attack 2" || state.ToString () == "attack bei" || state.ToString () == "Attack1"
		    || state.ToString () == "attack" || state.ToString () == "animation" || state.ToString () == "until" || state.ToString () == "ulti") {
			isCom = true;
			isComSkill = true;
		}
		if (state.ToString () == "attack 1") {
			isCom = true;
			isComSkill = true;
		}
		if (state.ToString () == "attack 2") {
			isCom = true;
			isComSkill = true;
		}
		if (state.ToString () == "attack2" || state.ToString() == "tini_attack" || state.ToString() == "tini_dung im" || state.ToString() == "tini_ulti_1" 
            || state.ToString() == "Stini_ulti" || state.ToString() == "Stini_attack" || state.ToString() == "enchantress_attack" 
            || state.ToString() == "enchantress_ulti" || state.ToString() == "enchantress_dung im") {
			isCom = true;
			isComSkill = true;
		}
		// Idle completion reopens only isCom, whereas the type 11 and 12 idle names listed above
		// reopen isComSkill as well.
		if (state.ToString () == "dung im") {
			isCom = true;
		}
		if (state.ToString () == "Dung im") {
			isCom = true;
		}
		if (state.ToString () == "animation") {
			isCom = true;
			isComSkill = true;
		}
	}

	/// <summary>
	/// The tap handler is subscribed while the tower is enabled and removed in OnDisable, so a
	/// disabled or destroyed tower leaves nothing registered on the static EasyTouch event.
	/// </summary>
	void OnEnable()
	{
		EasyTouch.On_SimpleTap += OnTochScreen;
	}
	void OnDisable()
	{
		EasyTouch.On_SimpleTap -= OnTochScreen;
	}
	void OnTochScreen(Gesture gesture)
	{
	}
	/// <summary>
	/// One shot of the type 5 volley, scheduled first by ActiveSkill and then by itself every 0.05
	/// seconds. Each arrow homes on the current target and starts 0 to 69 units above the tower,
	/// since the integer Random.Range excludes 70. After the fifth arrow countArrow returns to 0;
	/// if the target is gone the chain stops early and also resets, so a volley ends about 0.25
	/// seconds after the event at most.
	/// </summary>
	void InstanceArrow()
	{
		if (target != null) {
			Vector3 dir = target.transform.position - transform.position;
			float rotateZ = Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg - 90f;
			GameObject arrow = (GameObject)Instantiate (arrowBaiHu, 
		new Vector3 (transform.position.x, transform.position.y + Random.Range(0,70), transform.position.z), Quaternion.AngleAxis (rotateZ, 
			Vector3.forward));
			arrow.GetComponent<Skill> ().mDamage = mAtkPower;
			arrow.GetComponent<Skill> ().target = target;
			arrow.GetComponent<Skill> ().isFollow = true;
			arrow.GetComponent<Skill> ().hasDestroy = true;
			countArrow += 1;
			if (countArrow < 5) {
				Invoke ("InstanceArrow", 0.05f);
			} else {
				countArrow = 0;
			}
		} else {
			countArrow = 0;
		}
	}
	/// <summary>
	/// Hides the upgrade panel found in Start by setting isShow to false and moving it to
	/// (-800,100,0), then destroys the tower object; Unity removes it at the end of the frame, and
	/// OnDisable unsubscribes the tap handler on the way.
	/// </summary>
	public void DestroyThis()
	{

		updatePanel.GetComponent<UpgradePanel>().isShow = false;
		updatePanel.transform.position = new Vector3(-800,100,0);
		Destroy (gameObject);
	}
}
