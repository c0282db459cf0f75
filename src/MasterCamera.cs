/*
 * Drives a camera through a list of shots, one step per Update. index selects the current
 * Timeline, position and rotation from three parallel lists, so m_Timelines and
 * m_CameraShotsRotation must each hold at least as many items as m_CameraShotsPosition. MoveCamera
 * dispatches on the timeline's transition. The timed moves raise m_time from 0 to 1 at a rate set
 * by the timeline Length, then step index, or on the last shot set the static pause flag, which
 * stops all movement until Resume. currentPosition and currentRotation hold each move's start pose
 * and are captured whenever a shot ends, and the fade helpers drive an optional overlay through
 * alphaFadeValue.
 */
using UnityEngine;
using System.Collections.Generic;

public class MasterCamera : MonoBehaviour
{
    /// <summary>
    /// Current shot for all three lists; it only grows and stops at the last position index.
    /// </summary>
    public int index;
    private Transform m_Transform;
    /// <summary>
    /// Progress of the current timed shot: 0 at its start, and at or above 1 when it ends.
    /// </summary>
    private float m_time;
    private Vector3 velocity;
    private GUITexture m_fade;
    /// <summary>
    /// Overlay alpha, lowered by 0.015 per fade-in call and raised by 0.015 per fade-out call, so a
    /// full sweep between 0 and 1 takes about 67 frames whatever the frame rate.
    /// </summary>
    private float alphaFadeValue;
    private VisualDraw pencilCam;
    public Texture2D fadeTexture;
    /// <summary>
    /// Set once the current combat shot has started its enemies, so StartFight is not called again
    /// on later frames.
    /// </summary>
    private bool inFight = false;
    public AudioClip shootSound;
    public AudioClip failShootSound;
    private AudioSource audioSource;
    public List<Timeline> m_Timelines = new List<Timeline>();
    public List<Vector3> m_CameraShotsPosition = new List<Vector3>();
    public List<Quaternion> m_CameraShotsRotation = new List<Quaternion>();
    public List<Timeline> m_audioTimelines = new List<Timeline>();
    /// <summary>
    /// Start pose of the current move. In the Linear case, a zero position together with an
    /// identity rotation counts as not yet captured.
    /// </summary>
    private Vector3 currentPosition = new Vector3();
    private Quaternion currentRotation = new Quaternion();

    /// <summary>
    /// Static, so pausing one camera pauses every MasterCamera; the P key and Pause and Resume
    /// called from other code all share this flag.
    /// </summary>
    private static bool m_pause = false;

    //--------------------------------------------------

    public void Awake()
    {
        m_Transform = transform;
        
        // With two or more shots the camera starts on shot 0 and index moves to 1, so the first
        // move heads to shot 1. With a single shot the camera keeps its scene pose and index stays
        // 0.
        if (m_CameraShotsPosition.Count > 1)
        {
            m_Transform.position = m_CameraShotsPosition[0];
            m_Transform.rotation = m_CameraShotsRotation[0];
            index++;
        }

        // The overlay is optional; with no Fade object m_fade stays null and both fade methods do
        // nothing.
        if (GameObject.Find("Fade") != null)
        {
            m_fade = GameObject.Find("Fade").guiTexture;
            m_fade.enabled = false;
        }

        currentPosition = m_Transform.position;
        currentRotation = m_Transform.rotation;
        // The static flag keeps its value across instances and scene loads, so a sequence that
        // ended paused would otherwise stay frozen.
        Resume();
        audioSource = GetComponent<AudioSource>();
        // GameObject.Find returns null when no object named PencilCam exists, and GetComponent
        // then throws; StopForFight needs this reference when a combat ends.
        pencilCam = GameObject.Find("PencilCam").GetComponent<VisualDraw>();
    }

    //--------------------------------------------------

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;

        // Draws a red line from each shot to the next in the Scene view; fewer than two shots draw
        // nothing.
        for (int i = 0; i < m_CameraShotsPosition.Count - 1; i++)
            Gizmos.DrawLine(m_CameraShotsPosition[i], m_CameraShotsPosition[i + 1]);
    }

    //--------------------------------------------------

    public void Update()
    {
        // Nothing moves with no shots or while paused, but the pause key is still read every
        // frame.
        if (m_CameraShotsPosition.Count > 0 && m_pause != true)
            MoveCamera();

        if (Input.GetKeyDown(KeyCode.P))
        {
            if (m_pause)
                MasterCamera.Resume();
            else
                MasterCamera.Pause();
        }
    }

    //--------------------------------------------------

    public void CameraFadeIn()
    {
        // Runs only for timelines that request a fade-in and only when the overlay exists. The
        // first call shows the overlay, then each call lowers alphaFadeValue until it drops below
        // 0, which hides the overlay and clears IsFading.
        if (m_Timelines[index].FadeIn == true && m_fade != null)
        {
            if (m_Timelines[index].IsFading == false)
            {
                m_fade.enabled = true;
                m_fade.color = new Color(0f, 0f, 0f, 0.5f);
                m_Timelines[index].IsFading = true;
            }

            if (alphaFadeValue < 0)
            {
                m_Timelines[index].IsFading = false;
                m_fade.enabled = false;
            }
            else
            {
                alphaFadeValue -= 0.015f;
                m_fade.color = new Color(0, 0, 0, alphaFadeValue);
            }            
        }
    }

    //--------------------------------------------------

    public void CameraFadeOut()
    {
        // Mirror of CameraFadeIn: each call raises alphaFadeValue until it passes 1, then hides
        // the overlay. IsFading is one flag per timeline, shared with the fade-in.
        if (m_Timelines[index].FadeOut == true && m_fade != null)
        {
            if (m_Timelines[index].IsFading == false)
            {
                m_fade.enabled = true;
                m_fade.color = new Color(0f, 0f, 0f, 0f);
                m_Timelines[index].IsFading = true;
            }

            if (alphaFadeValue > 1)
            {
                m_Timelines[index].IsFading = false;
                m_fade.enabled = false;
            }
            else
            {
                alphaFadeValue += 0.015f;
                m_fade.color = new Color(0, 0, 0, alphaFadeValue);
            }      
        }
    }

    //--------------------------------------------------

    public void MoveCamera()
    {
        // The transition is read again each frame, so an index change made inside a handler takes
        // effect on the next Update.
        switch (m_Timelines[index].Transition)
        {
            case transitionType.Linear:
                    // The start pose is recaptured only if it still holds the zero/identity pair;
                    // otherwise the pose captured when the previous shot ended is kept.
                    if (currentPosition == Vector3.zero && currentRotation == Quaternion.identity)
                    {
                        currentPosition = m_Transform.position;
                        currentRotation = m_Transform.rotation;
                    }

                MoveLinear(m_CameraShotsPosition[index], m_CameraShotsRotation[index], m_Timelines[index].Length);

                    break;
            case transitionType.CutAndWait:
                CutAndWait(m_Timelines[index].Length);
                    break;
            case transitionType.QuickCut:
                QuickCut(m_Timelines[index].Length);
                    break;
            case transitionType.StopForCombat:
                StopForFight();
                    break;
            case transitionType.Custom:
                MoveCustom(m_CameraShotsPosition[index], m_CameraShotsRotation[index], m_Timelines[index].Length);
                    break;
        }
    }

    //--------------------------------------------------

    public void CutAndWait(float i_duration)
    {
        // A finished hold resets m_time, moves to the next shot or pauses on the last, and
        // captures the pose as the next move's start. That frame does not reposition the camera.
        if (m_time >= 1f)
        {
            m_time = 0;

            if (index < m_CameraShotsPosition.Count - 1)
                index++;
            else
                MasterCamera.Pause();

            currentPosition = m_Transform.position;
            currentRotation = m_Transform.rotation;
            return;
        }

        // The fade-in runs during the first 30% of the hold, as in a move.
        if (m_time <= 0.3f)
            CameraFadeIn();

        // Length is in sixtieths of a second. Length 60 makes m_time gain exactly deltaTime per
        // frame, so it reaches 1 after one second; Length 120 takes two seconds.
        m_time += Time.deltaTime / (i_duration / 60.0f);

        // The fade-out starts once 80% of the shot has passed.
        if(m_time >= 0.8f)
            CameraFadeOut();

        // The camera is pinned to the shot's pose on every frame of the hold.
        m_Transform.position = m_CameraShotsPosition[index];
        m_Transform.rotation = m_CameraShotsRotation[index];
    }

    //--------------------------------------------------

    public void QuickCut(float i_duration)
    {
        // A quick cut lasts one call: it jumps to the shot, records that pose as the next start
        // and steps index at once, leaving m_time untouched.
        CameraFadeIn();

        m_Transform.position = m_CameraShotsPosition[index];
        m_Transform.rotation = m_CameraShotsRotation[index];
        currentPosition = m_Transform.position;
        currentRotation = m_Transform.rotation;

        if (index < m_CameraShotsPosition.Count - 1)
            index++;
        else
            MasterCamera.Pause();
    }

    //--------------------------------------------------

    public void MoveLinear(Vector3 i_position, Quaternion i_rotation, float i_duration)
    {
        // Same end-of-shot step as CutAndWait, taken on the call after m_time reaches 1.
        if (m_time >= 1f)
        {
            m_time = 0;

            if (index < m_CameraShotsPosition.Count - 1)
                index++;
            else
                MasterCamera.Pause();

            currentPosition = m_Transform.position;
            currentRotation = m_Transform.rotation;
            return;
        }

        if (m_time <= 0.3f)
            CameraFadeIn();

        m_time += Time.deltaTime / (i_duration / 60.0f);

        if(m_time >= 0.8f)
            CameraFadeOut();
        
        // Vector3.Lerp and Quaternion.Slerp clamp t to 0..1, so when m_time overshoots 1 on the
        // last frame the camera lands exactly on the target. At m_time 0.5 it is halfway from the
        // captured start.
        m_Transform.position = Vector3.Lerp(currentPosition, i_position, m_time);
        m_Transform.rotation = Quaternion.Slerp(currentRotation, i_rotation, m_time);
    }

    //--------------------------------------------------

    public void MoveCustom(Vector3 i_position, Quaternion i_rotation, float i_duration)
    {
        if (m_time >= 1f)
        {
            m_time = 0;

            if (index < m_CameraShotsPosition.Count - 1)
                index++;
            else
                MasterCamera.Pause();

            currentPosition = m_Transform.position;
            currentRotation = m_Transform.rotation;
            return;
        }

        if (m_time <= 0.3f)
            CameraFadeIn();

        m_time += Time.deltaTime / (i_duration / 60.0f);

        if (m_time >= 0.8f)
            CameraFadeOut();

        // The curve remaps progress before interpolation: a curve that reads 0.5 at time 0.8
        // leaves the camera halfway at 80% of the shot. Curve values outside 0..1 are clamped by
        // Lerp and Slerp.
        m_Transform.position = Vector3.Lerp(currentPosition, i_position, m_Timelines[index].TransitionCurve.Evaluate(m_time));
        m_Transform.rotation = Quaternion.Slerp(currentRotation, i_rotation, m_Timelines[index].TransitionCurve.Evaluate(m_time));
    }

    //--------------------------------------------------

    public void StopForFight()
    {
        // Starts every enemy of the timeline once, then polls FightController.mainEnemyList each
        // frame. When that list is empty the combat shot ends and pencil drawing is switched off.
        CameraFadeIn();

        if (inFight == false)
        {
            foreach (EnemyController enemy in m_Timelines[index].EnemyList)
                enemy.StartFight();

            inFight = true;
        }
        // If the list is already empty on the first call, the shot ends in that same call, right
        // after the enemies are started.
        if (FightController.mainEnemyList.Count == 0)
        {
            inFight = false;
            pencilCam.drawNow = false;
            
            if (index < m_CameraShotsPosition.Count - 1)
                index++;
            else
                MasterCamera.Pause();
        }
    }

    //--------------------------------------------------

    public static void Pause()
    {
        m_pause = true;
    }

    //--------------------------------------------------

    public static void Resume()
    {
        m_pause = false;
    }

    //--------------------------------------------------

    public void ShootSound()
    {
        // Uses the AudioSource fetched in Awake and replaces whatever clip it held.
        audioSource.clip = shootSound;
        audioSource.Play();
    }

    //--------------------------------------------------
}
