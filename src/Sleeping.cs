/*
 * Lets the player sleep while standing in this trigger above the height of the water object.
 * Entering the trigger shows the sleep button wired to Sleeeep, and leaving hides it and clears
 * its listeners. Sleeeep starts a six-second timer; Update drives two black faders from that timer
 * and applies the rest effects once, while the screen is fully black.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Sleeping : MonoBehaviour {
    DayNightSurvival daynight;
    GameObject textSleeping;
    GameObject btnSleep;
    Image faderBlack1;
    Image faderBlack2;
    float timer = 0;
    float sleepTime = 3.0f;

    PlayerData pd;
    bool restPending;
    float fade;

    void Awake() {
        // All references come from GameController.Instance, which must exist before this Awake
        // runs.
        pd = GameController.Instance.playerData;
        timer = 0;
        daynight = GameController.Instance.daynight;
        textSleeping = GameController.Instance.textSleeping;
        faderBlack1 = GameController.Instance.faderBlack1;
        faderBlack2 = GameController.Instance.faderBlack2;
        btnSleep = GameController.Instance.btnSleep;
    }

    public void Sleeeep() {
        timer = 6.0f;
        textSleeping.SetActive(true);
        GameController.Instance.HideJOY();
        btnSleep.SetActive(false);
        GameController.Instance.cameraAnimator.SetTrigger("Sleep");
        restPending = true;
        GameController.Instance.missionController.CheckEvent(Quest.SleepOnBed);
        GameController.Instance.cooldown.StartCooldown(null, sleepTime);
    }

    void OnTriggerEnter(Collider col){
        if (col.CompareTag("Player")) {
            Vector3 position = col.transform.position;
            // Sleep is offered only when the player stands higher than the object named
            // WaterProDaytime.
            if (position.y > GameObject.Find("WaterProDaytime").transform.position.y) {
                btnSleep.SetActive(true);
                btnSleep.GetComponent<EventTrigger>().triggers[0].callback.AddListener((data) => { Sleeeep(); });
            }
        }
    }

    void OnTriggerExit(Collider col) {
        if (col.CompareTag("Player")) {
            btnSleep.SetActive(false);
            btnSleep.GetComponent<EventTrigger>().triggers[0].callback.RemoveAllListeners();
        }
    }

    void Update() {
        if (timer > 0) {
            timer -= Time.deltaTime;
            // Trace with sleepTime 3: at timer 6 fade is 2, clamped to 1 (clear screen); it
            // reaches 0 at timer 4, stays clamped at 0 (black) until timer 2, then rises back to 1
            // by timer 1.
            fade = Mathf.Abs(timer - sleepTime) - 1;
            if (fade > 1f) {
                fade = 1f;
            } else if (fade < 0) {
                fade = 0f;
                // On the first black frame the rest is applied once: ChangeHealth gets a quarter
                // of healthMax, the energy calls get their maximum values, and AddTime gets 0.3.
                if (restPending) {
                    pd.ChangeHealth(pd.healthMax * 0.25f);
                    pd.ChangeMaxEnergy(pd.maxEnergyMax);
                    pd.ChangeEnergy(pd.energyMax);
                    daynight.AddTime(sleepTime * 0.1f);
                    restPending = false;
                }
            }
            faderBlack1.color = new Color(0, 0, 0, 1f - fade);
            faderBlack2.color = new Color(0, 0, 0, 1f - fade);

            // When the timer ends, the joystick returns and the text hides; the sleep button stays
            // hidden until the trigger is entered again.
            if (timer <= 0) {
                timer = 0;
                GameController.Instance.ShowJOY();
                textSleeping.SetActive(false);
            }
        }
    }
}
