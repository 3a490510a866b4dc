/*
 * Turns the menu avatar by dragging. While a drag that began inside DragArea continues, each
 * update stops any spin and rotates the pawn by the negated horizontal movement, clamped to
 * ±MAX_ROTATION_ANGLE. When the drag ends with at least MIN_DRAG_MOVE horizontal movement, the
 * pawn gets a spin impulse. valid carries the in-area decision from Started to later updates and
 * is cleared on Ended or Failed. Drags are ignored while a UI window is open.
 */
using UnityEngine;


public class MainMenuGirlController : MonoBehaviour
{
    [SerializeField]
    private DragRecognizer recognizer = null;
    [SerializeField]
    private MainMenuAvatar pawn = null;
    public Collider DragArea = null;
    

    public float MAX_ROTATION_ANGLE = 100.0f;
    public float MIN_DRAG_MOVE = 10.0f;
    private bool valid = false;

    void Start()
    {
        if (recognizer)
        {
            recognizer.OnGesture += OnDrag;
            FingerGestures.Register(recognizer);
        }
    }

    private void OnDrag(DragGesture drag)
    {
        if (DeadHunter.is_ui_window_opened)
            return;

        if (drag.State == GestureRecognitionState.Ended)
        {
            if (valid)
            {
                //magnitud del movimiento solo sobre x e y, ya que consideraremos solo lateral
                Vector2 Move = drag.DeltaMove;

                if (Mathf.Abs(Move.x) >= MIN_DRAG_MOVE)
                {
                    // Dividing by the fixed step turns the last movement into a speed: 12 with a
                    // 0.02 step gives -600, which the avatar clamps to -40.
                    pawn.AddAngularImpulse(-drag.DeltaMove.x / Time.fixedDeltaTime);

                }
            }

            valid = false;
        }
        else
            if (drag.State == GestureRecognitionState.Failed)
            {
                valid = false;
            }
        else
        {
            if (drag.State == GestureRecognitionState.Started)
            {
                Vector3 start = Camera.main.ScreenToWorldPoint(new Vector3(drag.StartPosition.x, drag.StartPosition.y, 0));

                if (DragArea)
                {
                    Bounds bound = DragArea.bounds;

                    // The start point's z is replaced by the area's own z, so only x and y decide
                    // containment.
                    if (bound.Contains(new Vector3(start.x, start.y, DragArea.transform.position.z)))
                    {
                        valid = true;
                    }
                    else
                    {
                        valid = false;
                    }
                }
                else
                {
                    valid = false;
                }
            }

            if (valid)
            {
                pawn.ClearVelocity();
                pawn.transform.Rotate(0, Mathf.Clamp(-drag.DeltaMove.x, -MAX_ROTATION_ANGLE, MAX_ROTATION_ANGLE), 0);
            }
        }
    }

    void OnDestroy()
    {
        if (recognizer)
        {
            // Unsubscribing keeps the recognizer from calling into this destroyed component.
            recognizer.OnGesture -= OnDrag;
        }
    }
}
