/*
 * Slides a UI element by local position. The Move methods set a start or a destination, and Update
 * eases toward the destination with SmoothDamp. Coroutines block new moves for a while and restore
 * transitionTime once the move ends.
 */
using UnityEngine;
using System.Collections;

public class SceneController : MonoBehaviour
{
    /// <summary>
    /// Blocks further Move calls for one transitionTime after a move starts.
    /// </summary>
    private bool freeze;
    [Range(0.0f, 1.00f)]
    public float transitionTime = 0.30f;
    float OFFSET = 1.0f;
    Vector3 startPositionHorizontal = new Vector3(1300, 0, 0);
    Vector3 startPositionVertical = new Vector3(0, 1500, 0);
    Vector3 destinationPosition = Vector3.zero;
    Vector3 velocity = Vector3.zero;
    private bool animationStop = true;

    private void Update()
    {
        if (!this.animationStop)
        {
            transform.localPosition = Vector3.SmoothDamp(transform.localPosition, destinationPosition, ref velocity, transitionTime);
            // Within OFFSET (1 unit) the element snaps onto the target and Update stops moving it.
            if (Vector3.Distance(transform.localPosition, destinationPosition) < OFFSET)
            {
                animationStop = true;
                transform.localPosition = destinationPosition;
            }
        }
    }

    internal void MoveVertically(int speed = 1)
    {
        if (freeze)
            return;
        // A speed of 2 halves 0.30 to 0.15, and ChangeDirections multiplies it back once the move
        // stops. A speed of 0 would make it infinite.
        transitionTime /= speed;
        transform.localPosition = this.startPositionVertical;
        animationStop = false;
        StartCoroutine(FreezeForAnimationTime());
        StartCoroutine(ChangeDirections(speed, false));
    }

    public void MoveOutVertically(int speed = 1)
    {
        if (freeze)
            return;
        destinationPosition = this.startPositionVertical;
        animationStop = false;
        // The freeze coroutine reads transitionTime before the division below, so here the freeze
        // lasts the undivided time.
        StartCoroutine(FreezeForAnimationTime());
        transitionTime /= speed;
        StartCoroutine(ChangeDirections(speed, true));
    }

    public void MoveHorizontally()
    {
        if (freeze)
            return;
        transform.localPosition = this.startPositionHorizontal;
        animationStop = false;
        StartCoroutine(FreezeForAnimationTime());

    }

    public void MoveOutHorizontally(int speed = 1)
    {
        if (freeze)
            return;
        destinationPosition = this.startPositionHorizontal;
        animationStop = false;
        StartCoroutine(FreezeForAnimationTime());
        transitionTime /= speed;
        StartCoroutine(ChangeDirections(speed, true));
    }

    internal void OpenTabWithoutTransition()
    {
        transform.localPosition = this.startPositionHorizontal;
    }

    private IEnumerator FreezeForAnimationTime()
    {
        this.freeze = true;
        yield return new WaitForSeconds(transitionTime);
        this.freeze = false;
    }

    private IEnumerator ChangeDirections(int speed, bool down)
    {
        // Waits for Update to finish the move. When moving out, the destination returns to the
        // origin so the next inbound move ends at zero.
        yield return new WaitUntil(() => animationStop);
        transitionTime *= speed;
        if (down)
        {
            startPositionVertical = destinationPosition;
            destinationPosition = Vector3.zero;
        }
    }
}
