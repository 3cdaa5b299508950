/*
 * Tracks a kill goal for each game session and pays a score bonus when the goal is reached.
 * OnGameStarts loads the saved aim, shows its text and pauses the game until OnAimWindowClose
 * runs. OnKill counts kills and, at the goal, adds the price and saves the next aim. Aims and
 * prices come from walking the delta step table.
 */
using UnityEngine;
using UnityEngine.UI;

public class AimControl : MonoBehaviour {
	public GameController controller;
	public AchieveGotController agotctl;
	public Text label;
	private int currentAim;
	private int currentPrice;
	private int counter;
	private bool isReached = true;
	private int lastBonus;
	/// <summary>
	/// Steps between aim thresholds: the walk starts at 50 and adds delta[1], delta[2] and onward,
	/// giving 50, 100, 150, 250, 350 and so on.
	/// </summary>
	private int[] delta = {50, 50, 50, 100, 100, 100, 200, 200, 200, 300, 300, 300, 400, 400, 400, 500, 500, 500, 600, 600, 600, 700, 700, 700, 800, 800, 800, 900, 900, 900, 1000, 1000, 1000, 1200,1200, 1200, 1500,1500, 1500, 2000,2000, 2000, 2000 };

	public void OnGameStarts() {
		currentAim = PlayerPrefs.GetInt("next_aim", 50);
		if (currentAim < 50) {
			currentAim = getNextAim(currentAim);
			PlayerPrefs.SetInt("next_aim", currentAim);
		}
		lastBonus = 0;
		counter = 0;
		isReached = false;
		currentPrice = getPrice(currentAim);
		// A price of 0 means the aim lies past the table, so no window opens and the game stays
		// unpaused.
		if (currentPrice > 0) {
			label.text = string.Format(Localizator.s("aim_text"), currentAim, currentPrice);
			gameObject.SetActive(true);
			controller.isPaused = true;
		}
	}

	/// <summary>
	/// Returns twice the first threshold at or above lev, e.g. lev 120 passes 50 and 100 and stops
	/// at 150, giving 300.
	/// </summary>
	private int getPrice(int lev) {
		int tl = 50;
		for (int i = 1; i<delta.Length;i++) {
			if (tl >= lev) {
				return tl * 2;
			}
			tl += delta[i];
		}
		return 0;
	}

	/// <summary>
	/// Returns the first threshold strictly above ca, so 50 gives 100 and 0 gives 50; 0 once past
	/// the table.
	/// </summary>
	private int getNextAim(int ca) {
		int tl = 50;
		for (int i = 1; i<delta.Length;i++) {
			if (tl > ca) {
				return tl;
			}
			tl += delta[i];
		}
		return 0;
	}

	public Vector2 setCurAim(int rab) {
		if (rab > currentAim) {
			currentAim = getNextAim(rab);
			PlayerPrefs.SetInt("next_aim", currentAim);
			return new Vector2(currentAim, getPrice(currentAim));
		}
		return new Vector2(currentAim, getPrice(currentAim));
	}

	public void OnAimWindowClose() {
		gameObject.SetActive(false);
		controller.isPaused = false;
	}

	public void OnKill() {
		if (!isReached) {
			// With aim 50 the counter climbs from 0 to 49, so the reward lands on the 50th kill.
			if (counter >= currentAim - 1) {
				isReached = true;
				agotctl.ShowStar(currentPrice);
				controller.AddScore(currentPrice, false, false);
				lastBonus = currentPrice;
				// Only the saved aim advances; currentAim is unchanged and isReached blocks any
				// more rewards this session.
				PlayerPrefs.SetInt("next_aim", getNextAim(currentAim));
			} else {
				counter++;
			}
		}
	}

	public int getLastBonus() {
		return lastBonus;
	}
}
