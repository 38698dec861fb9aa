/*
 * Tracks the player's survival stats (health, energy, a cap on energy, fullness, oxygen, water and
 * a signed temperature) and mirrors each one onto a StatBar. UpdateStats is the per-tick driver:
 * while gameState is Play it adds a fixed per-step drift to each enabled stat, turns emptied stats
 * into health loss through ChangeHealth, and then clamps and redraws through the Update* methods.
 * The Change* methods apply one-off deltas, with food arriving through ChangeStats. ChangeHealth
 * passes damage through clothing resistance, the skill counters and the red-effect animator, and
 * UpdateHealth calls death at zero. Awake fills each stat to its max, and Start caches the player
 * and cloth controllers that the health and temperature code dereference.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PlayerData : MonoBehaviour
{
    public float lastHealth;

    [HideInInspector] private int _scores;

    public int Score;
    public GameState gameState;
    public RecipeList recList;

    [Header("Energy")] public bool useEnergy = true;
    public float energyRegenPerSecond = 2f;
    private float energyRegenStore;
    /// <summary>
    /// Per-step energy change, computed on first read as energyRegenPerSecond times
    /// Time.fixedDeltaTime and then cached; 2 per second at a 0.02 s fixed step gives 0.04 per
    /// UpdateStats call. A zero result is never treated as cached, so it is recomputed on each
    /// read, and once a value is cached, later edits to the per-second rate are ignored.
    /// </summary>
    private float energyRegenModifier
    {
        get
        {
            if (energyRegenStore == 0)
            {
                energyRegenStore = energyRegenPerSecond * Time.fixedDeltaTime;
            }

            return energyRegenStore;
        }
    }

    [Header("MaxEnergy")] public bool useMaxEnergy = true;
    public float maxEnergyRegenPerSecond = 2f;
    private float maxEnergyRegenStore;
    /// <summary>
    /// Same cached per-step pattern for the energy cap; UpdateStats adds this once per call and a
    /// second time while the player is moving.
    /// </summary>
    private float maxEnergyRegenModifier
    {
        get
        {
            if (maxEnergyRegenStore == 0)
            {
                maxEnergyRegenStore = maxEnergyRegenPerSecond * Time.fixedDeltaTime;
            }

            return maxEnergyRegenStore;
        }
    }

    public string maxEnergyText;
    /// <summary>
    /// Countdown between journal messages while the energy cap is below 1; it starts at 0, so the
    /// first message appears on the first low step.
    /// </summary>
    private float maxEnergyTimer = 0;

    [Header("Fulness")] public bool useFulness = true;
    public float fulnessRegenPerSecond = -0.2f;
    private float fulnessRegenStore;
    /// <summary>
    /// Cached per-step fullness drift; the default -0.2 per second becomes -0.004 per call at a
    /// 0.02 s fixed step.
    /// </summary>
    private float fulnessRegenModifier
    {
        get
        {
            if (fulnessRegenStore == 0)
            {
                fulnessRegenStore = fulnessRegenPerSecond * Time.fixedDeltaTime;
            }

            return fulnessRegenStore;
        }
    }

    /// <summary>
    /// Countdown between hunger messages, reset to hungryTime after each one; maxEnergyTimer also
    /// resets to hungryTime.
    /// </summary>
    public float hungryTimer = 0;
    /// <summary>
    /// Fraction of fulnessMax below which hunger messages run; 0.3 with a max of 100 means below
    /// 30.
    /// </summary>
    public float hungryModifier = 0.3f;
    public string hungryText = "I am hungry";
    public float hungryTime = 20f;

    [Header("Oxygen")] public bool useOxygen = true;
    public float oxygenUnderRegenPerSecond = -3f;
    public float oxygenOverRegenPerSecond = 11f;
    private float oxygenUnderRegenStore;
    /// <summary>
    /// Oxygen has two cached rates: this one applies while the underwater camera reports being
    /// under, and oxygenOverRegenModifier applies otherwise. The defaults are -3 and +11 per
    /// second.
    /// </summary>
    private float oxygenUnderRegenModifier
    {
        get
        {
            if (oxygenUnderRegenStore == 0)
            {
                oxygenUnderRegenStore = oxygenUnderRegenPerSecond * Time.fixedDeltaTime;
            }

            return oxygenUnderRegenStore;
        }
    }

    private float oxygenOverRegenStore;
    private float oxygenOverRegenModifier
    {
        get
        {
            if (oxygenOverRegenStore == 0)
            {
                oxygenOverRegenStore = oxygenOverRegenPerSecond * Time.fixedDeltaTime;
            }

            return oxygenOverRegenStore;
        }
    }

    [Header("Water")] public bool useWater = true;
    public float waterRegenPerSecond = -0.2f;
    private float waterRegenStore;
    private float waterRegenModifier
    {
        get
        {
            if (waterRegenStore == 0)
            {
                waterRegenStore = waterRegenPerSecond * Time.fixedDeltaTime;
            }

            return waterRegenStore;
        }
    }

    [Header("Warm")] public bool useWarm = true;
    public float warmModifier = 0.2f;
    public string warmColdText = "I am ...";
    public string warmWarmText = "I am ...";
    public float warmTime = 10f;
    /// <summary>
    /// Grows while the temperature magnitude is above 80; otherwise it is held at warmTime - 1, so
    /// the first message arrives about one second after the temperature turns extreme.
    /// </summary>
    public float warmTimer = -1;
    public bool nearFire = false;
    public bool warmHypothermia;

    public float warm2Max = 100f;
    /// <summary>
    /// Signed temperature: positive is hot and negative is cold. ApplyWarm clamps it to plus or
    /// minus warm2Max and shows it on barWarm or barCold according to its sign.
    /// </summary>
    [Header("Warm2")] public float warm2Current;
    public float warm2Regen = 0.06f;

    [Header("Inventory")] public InventoryStats inventoryStats;

    [Header("Параметры игрока")] public int playerXPtogetLVL = 0;
    public int playerXPtogetLVLprev;

    [HideInInspector] private int _playerXP;
    /// <summary>
    /// The setter pushes the raw XP total to both XP bars; PlayerXPAdd then overwrites them with
    /// values relative to the current level.
    /// </summary>
    public int playerXP
    {
        get { return _playerXP; }
        set
        {
            _playerXP = value;
            barXp.SetCurrent(_playerXP);
            barXp2.SetCurrent(_playerXP);
        }
    }

    [HideInInspector] private int _playerLVL;

    public int playerLVL
    {
        get { return _playerLVL; }
        set
        {
            _playerLVL = value;
            levelText.text = value.ToString();
        }
    }

    [Header("Stats")] public float healthMax = 0;
    public float healthCurrent = 0;
    public float energyMax = 0;
    public float energyCurrent = 0;
    
    public float maxEnergyMax = 0;
    public float maxEnergyCurrent = 0;
    
    public float fulnessMax = 0;
    public float fulnessCurrent = 0;
    public float oxygenMax = 0;
    public float oxygenCurrent = 0;
    public float waterMax = 0;
    public float waterCurrent = 0;

    [Header("References")] 
    public UnderwaterCamera underwaterCamera;
    public Animator redEffectAnimator;
    public Text scoreText;
    public Text scoreMarketText;
    public Text levelText;
    [Header("References/bar")] 
    public StatBar barHealth;
    public StatBar barEnergy;
    public StatBar barMaxEnergy;
    public StatBar barFulness;
    public StatBar barOxygen;
    public StatBar barWater;
    public StatBar barWarm;
    public StatBar barCold;
    public StatBar barXp;
    public StatBar barXp2;

    [Header("Counters")]
    public List<int> counterGathered;
    public float lastHit = 0f;

    /// <summary>
    /// Setting the score refreshes both the in-game and the market score text.
    /// </summary>
    public int scores
    {
        get { return _scores; }
        set
        {
            _scores = value;
            scoreText.text = _scores.ToString();
            scoreMarketText.text = _scores.ToString();
        }
    }

    /// <summary>
    /// Passed to pc.Death when health reaches zero, so the reason from the latest ChangeHealth call
    /// names the cause of death.
    /// </summary>
    private string lastHitReason = "unknown";
    
    private float lastHitTimer = 0f;

    private PlayerController pc;
    ClothController cc;

    const float LOW_HEALTH_INFO_TIME = 15f;
    /// <summary>
    /// -1 means idle. ChangeHealth sets it to 0.1 when health drops below 20, and UpdateStats then
    /// counts it down and posts a warning every LOW_HEALTH_INFO_TIME seconds while health stays
    /// below 20.
    /// </summary>
    float healthInfoTimer  = -1f;

    /// <summary>
    /// Starts health, energy, energy cap, fullness, oxygen and water at their max values and sets
    /// up their bars; each bar's active state follows its use* flag. The warm and cold bars start
    /// from the inspector's warm2Current, which is not reset here.
    /// </summary>
    private void Awake()
    {
        healthCurrent = healthMax;
        lastHealth = healthCurrent;

        if (barHealth)
        {
            barHealth.SetMax((int) healthMax);
            barHealth.SetCurrent((int) healthCurrent);
        }

        energyCurrent = energyMax;

        barEnergy.gameObject.SetActive(useEnergy);

        if (barEnergy)
        {
            barEnergy.SetMax((int) energyMax);
            barEnergy.SetCurrent((int) energyCurrent);
        }

        maxEnergyCurrent = maxEnergyMax;

        barMaxEnergy.gameObject.SetActive(useMaxEnergy);

        if (barMaxEnergy)
        {
            barMaxEnergy.SetMax((int) maxEnergyMax);
            barMaxEnergy.SetCurrent((int) maxEnergyCurrent);
        }

        fulnessCurrent = fulnessMax;

        barFulness.gameObject.SetActive(useFulness);

        if (barFulness)
        {
            barFulness.SetMax((int) fulnessMax);
            barFulness.SetCurrent((int) fulnessCurrent);
        }

        oxygenCurrent = oxygenMax;

        barOxygen.gameObject.SetActive(useOxygen);

        if (barOxygen)
        {
            barOxygen.SetMax((int) oxygenMax);
            barOxygen.SetCurrent((int) oxygenCurrent);
        }

        if (barWarm)
        {
            barWarm.SetMax((int) warm2Max);
            barWarm.SetCurrent((int) warm2Current);

            barCold.SetMax((int) warm2Max);
            barCold.SetCurrent((int) warm2Current);

        }

        waterCurrent = waterMax;

        barWater.gameObject.SetActive(useWater);

        if (barWater)
        {
            barWater.SetMax((int) waterMax);
            barWater.SetCurrent((int) waterCurrent);
        }
    }

    /// <summary>
    /// UpdateHealth, ApplyWarm and ChangeHealth dereference pc or cc, so they depend on these being
    /// cached here.
    /// </summary>
    private void Start()
    {
        pc = GameController.Instance.playerController;
        cc = GameController.Instance.clothController;
    }

    /// <summary>
    /// Adds XP while the level is below 10, then raises the level as many times as the new total
    /// allows. Starting at level 0 with threshold 0, adding 350 moves to level 1 (threshold 100),
    /// level 2 (300) and level 3 (650). The bars then show 50 of 350 within level 3. Each level
    /// grants one skill point, and any level gain pauses the game and opens the skill window.
    /// </summary>
    public void PlayerXPAdd(int x)
    {
        bool isLVLchange = false;
        // Cumulative XP totals: entry n is the total needed to leave level n.
        int[] xpList = new int[] {0, 100, 300, 650, 1200, 2000, 3100, 4550, 6400, 8700, 11500, 61500};
        if (playerLVL < 10)
        {
            playerXP += x;
        }

        if (playerXP >= playerXPtogetLVL)
        {
            isLVLchange = true;
        }

        // A single large gain can cross several thresholds, so this loops instead of checking
        // once.
        while (playerXP >= playerXPtogetLVL)
        {
            playerLVL += 1;
            playerXPtogetLVL = xpList[playerLVL];
            playerXPtogetLVLprev = xpList[playerLVL-1];
            SkillController.Instance.availibleSkills += 1;
            FlurryTracker.Instance.pSetEventKeyVal("Reach XP Level", playerLVL.ToString());
        }

        // The bars show progress inside the current level, meaning XP past the previous threshold
        // out of the gap between thresholds.
        barXp.SetMax(playerXPtogetLVL - playerXPtogetLVLprev);
        barXp.SetMin(0);
        barXp.SetCurrent(playerXP - playerXPtogetLVLprev);
        barXp2.SetMax(playerXPtogetLVL - playerXPtogetLVLprev);
        barXp2.SetMin(0);
        barXp2.SetCurrent(playerXP - playerXPtogetLVLprev);

        if (isLVLchange)
        {
            GameController.Instance.SetPause(true);

            GameController.Instance.skillWindow.SetActive(true);
            GameController.Instance.ScreenGameGUI.SetActive(false);
            SkillController.Instance.UpdateInterface();
        }
    }

    /// <summary>
    /// Drifts are scaled by Time.fixedDeltaTime, so the per-second rates hold when this runs once
    /// per fixed step. Clamping and redrawing at the end run even outside Play, so bars stay
    /// current while paused.
    /// </summary>
    public void UpdateStats()
    {
        UpdateHealth();
        if (gameState == GameState.Play)
        {
            if (useEnergy)
            {
                energyCurrent += energyRegenModifier;
            }

            if (useMaxEnergy)
            {
                // Energy is held under the current cap before the cap itself moves this step.
                energyCurrent = Mathf.Min(maxEnergyCurrent, energyCurrent);
                
                maxEnergyCurrent += maxEnergyRegenModifier;

                if (GameController.Instance.playerController.fps.isMoving)
                    maxEnergyCurrent += maxEnergyRegenModifier;
                
                // An empty cap marks the player tired and drains 0.04 health on each call until it
                // recovers.
                if (maxEnergyCurrent <= 0)
                {
                    GameController.Instance.playerController.fps.isTired = true;
                    ChangeHealth(-0.04f,false,true, "tired");
                }
                else
                {
                    GameController.Instance.playerController.fps.isTired = false;
                }
            }

            if (useFulness)
            {
                fulnessCurrent += fulnessRegenModifier;
                // Only drains count toward the Starve skill, as a fraction of max; -0.004 per step
                // with a max of 100 adds 0.00004.
                if (fulnessRegenModifier < 0)
                    SkillController.Instance.AddStarve(-fulnessRegenModifier / fulnessMax);

                // UpdateFulness clamps to 0 only at the end of the call, so an empty stat dips
                // below zero again on the next drift and deals starvation damage on every step.
                if (fulnessCurrent < 0)
                {
                    ChangeHealth(-0.04f, false, true, "starvation");
                }
            }

            if (useOxygen)
            {
                if(underwaterCamera.isUnder)
                {
                    oxygenCurrent += oxygenUnderRegenModifier;    
                    barOxygen.gameObject.SetActive(true);
                }
                else
                {
                    oxygenCurrent += oxygenOverRegenModifier;
                }

                if (oxygenCurrent < 0)
                {
                    // Damage equals the negative overshoot; because clamping returns oxygen to 0
                    // each call, this is about one step's drift, for example -0.06 at -3 per
                    // second and a 0.02 s step.
                    ChangeHealth(oxygenCurrent, false, true, "drowned");
                }

                // The bar hides at a literal 100, not at oxygenMax.
                if (oxygenCurrent >= 100)
                {
                    barOxygen.gameObject.SetActive(false);
                }
            }

            if (useWater)
            {
                waterCurrent += waterRegenModifier;

                if (waterCurrent < 0)
                {
                    // Same overshoot-sized damage as oxygen, for an empty water stat.
                    ChangeHealth(waterCurrent, false, true, "dehydration");
                }
            }

            if (healthInfoTimer > 0)
            {
                healthInfoTimer -= Time.deltaTime;

                // When the countdown expires it restarts, and it repeats the warning while health
                // is below 20; otherwise it returns to idle.
                if (healthInfoTimer <= 0)
                {
                    healthInfoTimer = LOW_HEALTH_INFO_TIME;
                    if (healthCurrent < 20f)
                    {
                        LootJournal.Instance.AddText("I should die soon");
                    }
                    else
                    {
                        healthInfoTimer = -1f;
                    }
                }
            }
        }
        
        // These clamp and redraw on every call, even outside GameState.Play.
        UpdateEnergy();
        UpdateMaxEnergy();
        UpdateFulness();
        UpdateOxygen();
        UpdateWater();
        
        if (useWarm) UpdateWarm();
    }
    
    /// <summary>
    /// Clamps and redraws health, and calls death only while time is running and the controller is
    /// active, so a zero-health death waits for unpause. Because this can run more than once, Death
    /// may be requested on each call while those conditions hold.
    /// </summary>
    public void UpdateHealth()
    {
        healthCurrent = Mathf.Clamp(healthCurrent, 0, healthMax);
        barHealth.SetMax((int) healthMax);
        barHealth.SetCurrent((int) healthCurrent);
        if (healthCurrent <= 0 && Time.timeScale > 0 && pc.isActive)
        {
            pc.Death(lastHitReason);
        }

        lastHitTimer += Time.deltaTime;
    }

    public void UpdateEnergy()
    {
        energyCurrent = Mathf.Clamp(energyCurrent, 0, energyMax);
        barEnergy.SetCurrent((int) energyCurrent);
    }

    /// <summary>
    /// Warns about a low energy cap on a timer; the reset interval is hungryTime.
    /// </summary>
    public void UpdateMaxEnergy()
    {
        maxEnergyCurrent = Mathf.Clamp(maxEnergyCurrent, 0, maxEnergyMax);
        barMaxEnergy.SetCurrent((int) maxEnergyCurrent);

        if (maxEnergyCurrent < 1f)
        {
            maxEnergyTimer -= Time.fixedDeltaTime;
            if (maxEnergyTimer <= 0)
            {
                LootJournal.Instance.AddText(maxEnergyText);
                maxEnergyTimer = hungryTime;
            }
        }
    }

    public void UpdateFulness()
    {
        fulnessCurrent = Mathf.Clamp(fulnessCurrent, 0, fulnessMax);

        // Posts the hunger text on a repeating timer while fullness is below the hungryModifier
        // share of max.
        if (fulnessCurrent < hungryModifier * fulnessMax)
        {
            hungryTimer -= Time.fixedDeltaTime;
            if (hungryTimer <= 0)
            {
                LootJournal.Instance.AddText(hungryText);
                hungryTimer = hungryTime;
            }
        }

        barFulness.SetCurrent((int) fulnessCurrent);
    }


    /// <summary>
    /// Pulls temperature toward zero by warm2Regen per second, and the pull is scaled by resistance
    /// inside ApplyWarm. Mathf.Sign returns 1 at zero, so a zero temperature gets a tiny negative
    /// nudge, and ApplyWarm's snap band returns it to zero.
    /// </summary>
    public void UpdateWarm()
    {
        ApplyWarm(-Mathf.Sign(warm2Current) * warm2Regen * Time.deltaTime);

        // Beyond 80 in either direction, the matching cold or hot journal text repeats every
        // warmTime seconds.
        if (Mathf.Abs(warm2Current) > 80)
        {
            warmTimer += Time.deltaTime;
            if (warmTimer > warmTime)
            {
                warmTimer = 0.0f;
                if (warm2Current < 0)
                {
                    LootJournal.Instance.AddText(warmColdText);
                } else if (warm2Current > 0)
                {
                    LootJournal.Instance.AddText(warmWarmText);
                }
            }
        }
        else
        {
            warmTimer = warmTime - 1;
        }
    }

    public void UpdateOxygen()
    {
        oxygenCurrent = Mathf.Clamp(oxygenCurrent, 0, oxygenMax);
        barOxygen.SetCurrent((int) oxygenCurrent);
    }

    public void UpdateWater()
    {
        waterCurrent = Mathf.Clamp(waterCurrent, 0, waterMax);
        barWater.SetCurrent((int) waterCurrent);
    }

    public void TestChangeHealth(float amount)
    {
        ChangeHealth(amount, true, true, "test");
    }

    public void TestChangeFulness(float amount)
    {
        ChangeFulness(amount);
    }

    /// <summary>
    /// Cooling uses coldResistance and warming uses warmResistance; with a resistance of 0.25, -4
    /// becomes -3. Values inside a small band around zero (warm2Regen * 0.2) snap to exactly zero
    /// so the bars can both hide. After clamping, a magnitude above 92 in either direction counts
    /// as hypothermia, sets the walking flag and drains 0.5 health per second.
    /// </summary>
    public void ApplyWarm(float value)
    {
        if (value <= 0)
        {
            warm2Current += (1 - cc.coldResistance) * value;
        }
        else
        {
            warm2Current += (1 - cc.warmResistance) * value;
        }

        if (Mathf.Abs(warm2Current) < warm2Regen * 0.2f)
        {
            warm2Current = 0f;
        }


        warm2Current = Mathf.Clamp(warm2Current, -warm2Max, warm2Max);

        if (warm2Current > 0)
        {
            barCold.gameObject.SetActive(false);
            barWarm.gameObject.SetActive(true);
            barWarm.SetCurrent(warm2Current);
        }
        else if (warm2Current < 0)
        {
            barWarm.gameObject.SetActive(false);
            barCold.gameObject.SetActive(true);
            barCold.SetCurrent(-warm2Current);
        }
        else
        {
            barWarm.gameObject.SetActive(false);
            barCold.gameObject.SetActive(false);
        }
        
        warmHypothermia = Mathf.Abs(warm2Current) > 92f;  
        pc.fps.m_IsWalking = warmHypothermia;

        if (warmHypothermia)
        {
            ChangeHealth(-0.5f*Time.deltaTime, false, true, "temperature");
        }
    }

    
    /// <summary>
    /// Records time and reason on every call, including heals. Damage is reduced by total clothing
    /// resistance, so a resistance of 0.3 turns -10 into -7, and a resistance of 1 or more blocks
    /// it entirely; healing is not scaled. The animator's Health ratio is taken before UpdateHealth
    /// clamps the value.
    /// </summary>
    public void ChangeHealth(float amount, bool withAnimation = true, bool withEffect = true, string reason = "unknown")
    {
        lastHit = Time.time;
        lastHitReason = reason;

        float modifiedAmount = amount;
        if (amount < 0f)
        {
            modifiedAmount *= Mathf.Max(0f, 1f - cc.GetFullResistance());
        }
        
        healthCurrent += modifiedAmount;

        if (amount < 0)
        {
            // The skill counter receives the unreduced amount as a fraction of max, so -10 with a
            // max of 100 adds 0.1.
            SkillController.Instance.AddHealth(-amount / healthMax);
            redEffectAnimator.SetFloat("Health", healthCurrent / healthMax);
            if (withEffect)
            {
                redEffectAnimator.SetTrigger("Attack");
            }

            if (withAnimation)
            {
                GameController.Instance.weaponController.cameraAnimator.SetTrigger("GetHit");
                cc.Hit();
            }
        }
        else if (amount > 0)
        {
            redEffectAnimator.SetFloat("Health", healthCurrent / healthMax);
            if (withEffect)
            {
                redEffectAnimator.SetTrigger("Heal");
            }
        }

        UpdateHealth();

        //healthInfo
        if (lastHealth != healthCurrent)
        {
            if (amount > 0)
            {
                if (healthCurrent >= 20f)
                {
                    healthInfoTimer = -1f;
                }
            }
            else
            {
                if (healthCurrent < 20f && healthInfoTimer == -1f)
                {
                    healthInfoTimer = 0.1f;
                }
            }

            lastHealth = healthCurrent;
        }
    }

    /// <summary>
    /// When the cap is enabled, energy is first held under maxEnergyCurrent and then clamped to
    /// 0..energyMax; drains also feed the Stamina counter.
    /// </summary>
    public void ChangeEnergy(float amount)
    {
        if (useEnergy)
        {
            energyCurrent += amount;
            if (amount < 0)
                SkillController.Instance.AddEnergy(-amount / energyMax);

            if (useMaxEnergy)
            {
                energyCurrent = Mathf.Min(energyCurrent, maxEnergyCurrent);
            }

            UpdateEnergy();
        }
    }

    public void ChangeMaxEnergy(float amount)
    {
        if (useMaxEnergy)
        {
            maxEnergyCurrent += amount;

            UpdateMaxEnergy();
        }
    }
    
    /// <summary>
    /// Damage happens only when a decrease leaves fullness below zero, and it uses the whole amount
    /// rather than the overshoot: fullness 2 with -5 deals 5 damage before resistance.
    /// </summary>
    public void ChangeFulness(float amount)
    {
        if (useFulness)
        {
            fulnessCurrent += amount;

            if (fulnessCurrent < 0 && amount < 0)
            {
                ChangeHealth(amount, false, true, "starvation");
            }

            UpdateFulness();
        }
    }

    /// <summary>
    /// Adds directly, bypassing ApplyWarm's resistance scaling, and then UpdateWarm routes a decay
    /// step through ApplyWarm for clamping and bar updates.
    /// </summary>
    public void ChangeWarm(float amount)
    {
        if (useWarm)
        {
            warm2Current += amount;

            if (warm2Current < 0 && amount < 0)
            {
                ChangeHealth(amount, false, true, "temperature");
            }

            UpdateWarm();
        }
    }

    public void ChangeOxygen(float amount)
    {
        if (useOxygen)
        {
            oxygenCurrent += amount;

            if (oxygenCurrent < 0 && amount < 0)
            {
                ChangeHealth(amount, false, true, "drowned");
            }

            UpdateOxygen();
        }
    }

    public void ChangeWater(float amount)
    {
        if (useWater)
        {
            waterCurrent += amount;

            if (waterCurrent < 0 && amount < 0)
            {
                ChangeHealth(amount, false, true, "dehydration");
            }

            UpdateWater();
        }
    }

    /// <summary>
    /// Every food value is scaled by the Cooking factor from Get3xValue, which is 1.0 at level 0
    /// and 0.33 at level 10.
    /// </summary>
    public void ChangeStats(FoodItem food)
    {
        float x = SkillController.Instance.Get3xValue(Skills.Cooking);
        ChangeStats(
            food.healingAmount * x,
            food.energyAmount* x,
            food.fulnessAmount* x,
            food.oxygenAmount * x,
            food.waterAmount * x,
            food.warmAmount * x
        );
    }
    
    /// <summary>
    /// Health is applied first, so its change goes through before any damage triggered by the later
    /// stats.
    /// </summary>
    public void ChangeStats(
        float health = 0f, 
        float energy = 0f, 
        float fulness = 0f, 
        float oxygen = 0f, 
        float water = 0f, 
        float warm = 0f)
    {
        ChangeHealth(health);
        ChangeEnergy(energy);
        ChangeFulness(fulness);
        ChangeOxygen(oxygen);
        ChangeWater(water);
        ChangeWarm(warm);    
    }

    /// <summary>
    /// Keeps each stat at the same proportion of its new max; health at 50 of 100 plus 10 becomes
    /// 55 of 110. The warm max grows without rescaling, and backpack slots grow by AddSlot.
    /// Health's bar max is refreshed inside UpdateHealth, and the other bar maxes are set
    /// afterwards.
    /// </summary>
    public void ChangeMaxStats(
        float health,
        float energy,
        float warm,
        float warmCoaf,
        float starve,
        int AddSlot)
    {

        // update current stats with scale to new max stats
        // health
        float scale = healthCurrent / healthMax;
        healthMax += health;
        healthCurrent = Mathf.Lerp(0f, healthMax, scale);
        // energy
        scale = energyCurrent / energyMax;
        energyMax += energy;
        energyCurrent = Mathf.Lerp(0f, energyMax, scale);
        // starve
        scale = fulnessCurrent / fulnessMax;
        fulnessMax += starve;
        fulnessCurrent = Mathf.Lerp(0f, fulnessMax, scale);
        warm2Max += warm;

        InventoryBackpack.Instance.maxSize += AddSlot;
        InventoryBackpack.Instance.UpdateUI();
        InventoryBackpackBox.Instance.UpdateUI();

        UpdateHealth();
        UpdateEnergy();
        UpdateMaxEnergy();
        UpdateFulness();
        UpdateOxygen();
        UpdateWater();

        if (useWarm)
        {
            UpdateWarm();
        }

        barEnergy.SetMax((int) energyMax);
        barMaxEnergy.SetMax((int) maxEnergyMax);
        barFulness.SetMax((int) fulnessMax);
        barWarm.SetMax((int) warm2Max);
        barCold.SetMax((int) warm2Max);

        inventoryStats.UpdateStats();
    }
}
