/*
 * Base vehicle behaviour. Enter and Exit swap the enter and exit buttons, toggle the jump and
 * attack buttons and the camera, and switch the player between being seated in the vehicle and
 * normal first-person control. While the player is inside, Update combines the keyboard and
 * on-screen axes into movement and keeps the player pinned to the seat every frame. SwitchCamera
 * does nothing here and the other methods are virtual; movement and rbVehicle are protected for
 * subclasses.
 */
using UnityEngine;

//Базовый класс транспорта
public class Vehicle : MonoBehaviour {
    public const float LERP_SPEED = 0.0025f;

    [Header("References")]
    public GameObject enterButton;
    public GameObject exitButton;

    public Transform inVehiclePosition;
    [Tooltip("position on exit")]
    public Transform outVehiclePosition;

    [Header("Stats")]
    public bool inVehicle = false;
    public float speed = 8f;
    public float speedRot = 14f;

    protected Rigidbody rbVehicle;
    protected Transform player;
    protected Vector2 movement;
    GameObject btnAttack;

    public virtual void Enter() {
        enterButton.SetActive(false);
        exitButton.SetActive(true);
        GameController.Instance.ShowJumpButton(false);
        GameController.Instance.playerController.fps.UpdateCameraPosition(0f);
        GameController.Instance.missionController.CheckEvent(Quest.GetToBoat);
        inVehicle = true;
        SwitchCamera(inVehicle);

        // The attack button is found by name and cached here, and Exit reactivates this cached
        // reference, so Exit must follow an Enter.
        btnAttack = GameObject.Find("ButtonAttack");
        btnAttack.SetActive(false);

        // Gravity, the character controller and the first-person controller are turned off so the
        // player can be moved by position alone; Exit turns all three back on.
        player.GetComponent<Rigidbody>().useGravity = false;
        player.GetComponent<CharacterController>().enabled = false;
        player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().enabled = false;
        // Keeps the player's pitch and roll but takes the vehicle's yaw, so the player faces the
        // vehicle's heading.
        player.rotation = Quaternion.Euler(player.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, player.rotation.eulerAngles.z);
        player.position = inVehiclePosition.position;
    }

    public virtual void Exit() {
        enterButton.SetActive(true);
        exitButton.SetActive(false);
        btnAttack.SetActive(true);
        GameController.Instance.ShowJumpButton(true);
        GameController.Instance.playerController.fps.UpdateCameraPosition(0f);
        inVehicle = false;
        SwitchCamera(inVehicle);

        player.GetComponent<Rigidbody>().useGravity = true;
        player.GetComponent<CharacterController>().enabled = true;
        player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().enabled = true;
        // The player leaves at outVehiclePosition rather than at the spot where they entered.
        player.position = outVehiclePosition.position;
    }

    public virtual void SetPlayerTransform() {
        player.position = inVehiclePosition.position;
    }

    public virtual void SwitchCamera(bool isOn) {
    }

    void Start() {
        // Both references are taken in Start, and Enter, Exit and Update rely on player being set.
        player = GameController.Instance.playerTransform;
        rbVehicle = GetComponent<Rigidbody>();
    }

    void Update() {
        if (inVehicle) {
            // get the player input
            var verticalMove = Input.GetAxis("Vertical") + UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Vertical");
            var horizontalMove = Input.GetAxis("Horizontal") + UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal");
            // The two sources are added together, so the keyboard and the on-screen stick combined
            // can push an axis past 1.
            movement = new Vector2(horizontalMove, verticalMove);
            // Placing the player again every frame keeps them on the seat while the vehicle moves.
            SetPlayerTransform();
        }
    }
}
