/*
 * Sling input events: drag direction with power, release, button press, reset and setting the game
 * in motion.
 */
using UnityEngine;

public interface ISlingListener
{
	void SetGameInMotion();

	void SlingMoved(Vector2 a_direction, float a_power);

	void SlingReleased();

	void ButtonPressed();

	void ResetSlingUI();
}
