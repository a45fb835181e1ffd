/*
 * Runs an on-screen demo panel for eight flag objects. Buttons give them random country codes, a
 * three-letter text field applies one code to all of them, other buttons swap their wind keysets,
 * and a label reports animation loading. The camera moves between two fixed positions: OnGUI
 * starts a move through ZoomIn or ZoomOut, and Update tweens it over half a second. Codes and
 * keysets are only written into each flag's WorldFlagTexturizer and WorldFlagAnimationController,
 * which apply them in their own Update.
 */
using System;
using UnityEngine;

public class DemoIos : MonoBehaviour {
  public Texture title;
  public GameObject flag1, flag2, flag3, flag4, flag5, flag6, flag7, flag8;
  public WorldFlagMain main;

  /// <summary>
  /// curCode is the code last applied to the flags, so an unchanged field is not reapplied on every
  /// OnGUI call.
  /// </summary>
  private string flagCode = string.Empty;
  private string curCode = string.Empty;

  /// <summary>
  /// Camera tween state: moveTime counts seconds since ZoomIn or ZoomOut and is capped at 0.5.
  /// </summary>
  private bool moving;
  private Vector3 moveTarget;
  private Vector3 moveFrom;
  private float moveTime;

  // camera new flag animation data
  Vector3 camOut = new Vector3(-6, 0, 2f);
  /// <summary>
  /// Start places the camera at camOut, and both the zoom buttons and the auto-zoom compare against
  /// these exact vectors.
  /// </summary>
  Vector3 camIn = new Vector3(-2f, 2f, 3.3f);

  // Use this for initialization
  void Start () {
    Camera.main.transform.position = camOut;
  }

  // Update is called once per frame
  void Update () {
    if (moving) {
      moveTime += Time.deltaTime;
      // Clamping keeps the Slerp factor at most 1, so the last frame of a move never passes the
      // target.
      if (moveTime >= 0.5f) moveTime = 0.5f;

      Camera.main.transform.position = Vector3.Slerp(moveFrom, moveTarget, moveTime / 0.5f);

      if (moveTime >= 0.5f) {
        moving = false;
        // Snapping to the exact target matters because OnGUI uses exact Vector3.Equals to pick
        // which zoom button to show; while the camera is moving, neither button shows.
        Camera.main.transform.position = moveTarget;
      }
    }

  }

  void SetFlag(GameObject o, string code) {
    o.GetComponent<WorldFlagTexturizer>().flagCode = code;
  }

  void RandomFlag(GameObject o) {
    // Picks an entry from the flag order list that WorldFlagMain loaded from its XML.
    o.GetComponent<WorldFlagTexturizer>().flagCode = main.GetComponent<WorldFlagMain> ().RandomFlag ();
  }

  void ZoomOut() {
    moving = true;
    moveTime = 0f;

    moveFrom = Camera.main.transform.position;
    moveTarget = camOut;
  }

  void ZoomIn() {
    moving = true;
    moveTime = 0f;

    moveFrom = Camera.main.transform.position;
    moveTarget = camIn;
  }

  void OnGUI() {
    GUI.DrawTexture (new Rect(0, 0, 402, 121), title);

    if (GUI.Button(new Rect(10, 100, 150, 24), "Randomize Flags")) {
      RandomFlag (flag1);
      RandomFlag (flag2);
      RandomFlag (flag3);
      RandomFlag (flag4);
      RandomFlag (flag5);
      RandomFlag (flag6);
      RandomFlag (flag7);
      RandomFlag (flag8);

      // Clearing the field and the last applied code lets the same code typed again after a
      // randomize be applied over the random flags.
      flagCode = string.Empty;
      curCode = string.Empty;
      
      // Zooms out only if the camera sits exactly at camIn; a camera that is still moving is left
      // alone.
      if (Camera.main.transform.position.Equals(camIn)) {
        ZoomOut();
      }
    }

    GUI.skin.label.normal.textColor = Color.black;
    GUI.Label (new Rect (15, 140, 150, 24), "ISO 3166-1 alpha-3 Code");
    flagCode = GUI.TextField (new Rect (70, 160, 30, 24), flagCode);

    // Applies only when the field holds exactly three characters that differ from the last applied
    // code. For example, typing DEU over DE applies once, on the third letter.
    if (flagCode != string.Empty && flagCode != curCode && flagCode.Length == 3) {
      SetFlag(flag1, flagCode);
      SetFlag(flag2, flagCode);
      SetFlag(flag3, flagCode);
      SetFlag(flag4, flagCode);
      SetFlag(flag5, flagCode);
      SetFlag(flag6, flagCode);
      SetFlag(flag7, flagCode);
      SetFlag(flag8, flagCode);
      curCode = flagCode;
      
      // The first code entry zooms in automatically, but only from the fully zoomed-out position.
      if (Camera.main.transform.position.Equals(camOut)) {
        ZoomIn();
      }
    }

    // Because of the else-if, at most one zoom button is drawn, and none while the camera is
    // between the two positions.
    if (Camera.main.transform.position.Equals(camOut) && GUI.Button(new Rect(10, 190, 150, 24), "Zoom In")) {
      ZoomIn ();
    }
    else if (Camera.main.transform.position.Equals(camIn) && GUI.Button(new Rect(10, 190, 150, 24), "Zoom Out")) {
      ZoomOut ();
    }

    if (GUI.Button (new Rect (10, 250, 150, 24), "High wind")) {
      // Flags alternate between keysets 0 and 1. These buttons read indices up to 3, so
      // animationsToLoad needs at least four entries.
      flag1.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[0];
      flag2.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[1];
      flag3.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[0];
      flag4.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[1];
      flag5.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[0];
      flag6.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[1];
      flag7.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[0];
      flag8.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[1];
    }

    if (GUI.Button (new Rect (10, 280, 150, 24), "Medium wind")) {
      flag1.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[2];
      flag2.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[2];
      flag3.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[2];
      flag4.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[2];
      flag5.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[2];
      flag6.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[2];
      flag7.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[2];
      flag8.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[2];
    }

    if (GUI.Button (new Rect (10, 310, 150, 24), "Low wind")) {
      flag1.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[3];
      flag2.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[3];
      flag3.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[3];
      flag4.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[3];
      flag5.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[3];
      flag6.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[3];
      flag7.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[3];
      flag8.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[3];
    }

    // animation loading progress
    if (main.loaded) {
      // main.loaded turns true once WorldFlagMain.Update has parsed every registered keyset. Until
      // then percLoaded shows the share of shape keys parsed.
      GUI.Label(new Rect(15, Screen.height - 20, 150, 24), "All animation data loaded");
    } else {
      GUI.Label(new Rect(15, Screen.height - 20, 250, 24), "Loading animation data " + main.percLoaded + "% ...");
    }
  }
}
