/*
 * Declares three parameterless callbacks for gaze enter, exit and trigger.
 */
using UnityEngine;

public interface ICardboardGazeResponder
{
  void OnGazeEnter();

  void OnGazeExit();

  void OnGazeTrigger();
}
