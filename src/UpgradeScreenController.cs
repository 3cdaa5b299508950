/*
 * Runs the upgrade shop for three upgrades, stored at indices 1 to 3 of a table whose slot 0 is
 * null, so the loops start at 1. Each upgrade has rows of stat values with the price of reaching
 * that row, and its level indexes the current row. Start restores saved levels from PlayerPrefs
 * and reapplies their stats. ConfirmUpdate opens a dialog for one upgrade, and Confirm buys its
 * next level: it pays skins, pushes the new stats into the player info, saves the level and
 * redraws the buttons.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeScreenController : MonoBehaviour {

	/// <summary>
	/// Shows the player's skin count, rewritten every frame by Update.
	/// </summary>
	public Text skins;

	private GameController controller;

	public GameObject confirmDialog;

	public Sprite[] logos;

	private UpgradeInfo[] upgrades;

	/// <summary>
	/// When false, Upgrade does nothing, including the reapply of saved levels in Start.
	/// </summary>
	public bool canUpgrade = true;

	/// <summary>
	/// One flag per table slot, slot 0 unused. resetChanged sets a flag when that upgrade is maxed
	/// or unaffordable, so checkChanged can spot ones that have since become buyable.
	/// </summary>
	private bool[] changedUpgrade;

	/// <summary>
	/// Set by ConfirmUpdate and bought by Confirm, so ConfirmUpdate must run first.
	/// </summary>
	private int confirmedIndex = 0;

	/// <summary>
	/// name keys the saved level and titles are localization keys for each shown stat. labels, when
	/// not empty, holds per-level whole numbers drawn on the bars in place of the real values and
	/// is indexed by the same level as values.
	/// </summary>
	private class UpgradeInfo {
		public string name;
		public string label;
		public int level = 1;
		public UItem[] values;
		public string[] titles;
		public int[][] labels;
		public GameObject button;

		public UpgradeInfo(string name, string label, string[] titles, int[][] labels, UItem[] values) {
			this.name = name;
			this.label = label;
			this.values = values;
			this.labels = labels;
			this.titles = titles;
		}
	}

	/// <summary>
	/// One level row: the stats pushed into the player info, and the skins paid to reach this row;
	/// row 0 costs 0 and is the starting state.
	/// </summary>
	private class UItem {
		public float[] values;
		public float price;

		public UItem(float[] values, float price) {
			this.values = values;
			this.price = price;
		}
	}

	// Use this for initialization
	void Start () {
		controller = Camera.main.GetComponent<GameController> ();
		// Sized 4 to match table slots 0 to 3.
		changedUpgrade = new bool[4];
		// Row i of each values array is level i, and the last row is the cap, so all three
		// upgrades cap at level 11. Stat order per row must match the setters in Upgrade's switch:
		// lives and second chance; damage, low damage, square and airspeed; damage, speed and
		// radius.
		upgrades = new UpgradeInfo[] {
			null,
			new UpgradeInfo("citizens", Localizator.s("citizens"),
                new string[] { "label_citizens", "label_secondChance" }, new int[0][], new UItem[] {
						v (new float[] {10 + 1, 2 + 2}, 0), // 11 + 4
						v (new float[] {10 + 2, 2 + 3}, 100), // 12 + 5
						v (new float[] {10 + 3, 2 + 4}, 200), // 13 + 6
						v (new float[] {10 + 4, 2 + 5}, 300), // 14 + 7
						v (new float[] {10 + 5, 2 + 6}, 500), // 15 + 8
						v (new float[] {10 + 7, 2 + 7}, 1000),  // 17 + 9
						v (new float[] {10 + 9, 2 + 8}, 2000),  // 19
						v (new float[] {10 + 11, 2 + 9}, 3000),  // 21
						v (new float[] {10 + 12, 2 + 10}, 5000), // 22 + 12
						v (new float[] {10 + 15, 2 + 11}, 10000),
						v (new float[] {10 + 17, 2 + 12}, 20000),
						v (new float[] {10 + 20, 2 + 13}, 30000)
					}),
			new UpgradeInfo("grandpa", Localizator.s("grandpa"),
						new string[]{"label_dmg", "label_speed"},
						new int[][]{
							new int[] {3, 1},
							new int[] {6, 1},
							new int[] {9, 2},
							new int[] {12, 3},
							new int[] {15, 4},
							new int[] {18, 5},
							new int[] {21, 6},
							new int[] {24, 6},
							new int[] {27, 8},
							new int[] {30, 9},
							new int[] {33, 10},
							new int[] {36, 10}
						},
						new UItem[] {
							v (new float[] {0 + 1, 0 + 1, 2, 1.5f}, 0),
							v (new float[] {0 + 2, 0 + 1, 2.25f, 1.5f}, 100),
							v (new float[] {0 + 2, 0 + 1.5f , 2.5f, 2}, 200),
							v (new float[] {0 + 2, 0 + 2 , 2.75f, 2.5f}, 300),
							v (new float[] {0 + 3, 1.0f , 3, 3}, 500),
							v (new float[] {1 + 2, 1.5f , 3.25f, 3.5f}, 1000),
							v (new float[] {1 + 2, 2.0f , 3.5f, 4.0f}, 2000),
							v (new float[] {1 + 2, 2.5f , 3.75f, 4.5f}, 3000),
							v (new float[] {2 + 2, 1.0f , 4, 5}, 5000),
							v (new float[] {2 + 2, 1.5f , 4.25f, 5.5f}, 10000),
							v (new float[] {2 + 2, 2.0f , 4.5f, 6}, 20000),
							v (new float[] {2 + 2, 2.5f , 4.5f, 6}, 30000),
						}),
			new UpgradeInfo("emmy", Localizator.s("emmy"),
					new string[]{"label_dmg", "label_radius"},
					new int[][]{
						new int[] {2, 1},
						new int[] {4, 3},
						new int[] {6, 3},
						new int[] {8, 4},
						new int[] {10, 5},
						new int[] {12, 6},
						new int[] {14, 7},
						new int[] {16, 8},
						new int[] {18, 9},
						new int[] {20, 10},
						new int[] {22, 11},
						new int[] {24, 12}
					},
				   new UItem[] {
				 	v (new float[]{ 0 + 0.2f, 15 , 4 + 0.5f}, 0),
					v (new float[]{ 0 + 0.2f, 20 , 5 + 0}, 100),
					v (new float[]{ 0 + 0.2f, 25 , 5 + 0.5f}, 200),
					v (new float[]{ 0 + 0.3f, 25 , 6 + 0.0f}, 300),
					v (new float[]{ 0 + 0.3f, 30 , 6 + 0.5f}, 500),
					v (new float[]{ 0 + 0.4f, 30 , 7 + 0.0f}, 1000),
					v (new float[]{ 0 + 0.4f, 40 , 7 + 0.5f}, 2000),
					v (new float[]{ 0 + 0.5f, 40 , 8 + 0.0f}, 3000),
					v (new float[]{ 0 + 0.5f, 45 , 8 + 0.5f}, 5000),
					v (new float[]{ 0 + 0.6f, 45 , 9 + 0.0f}, 10000),
					v (new float[]{ 0 + 0.6f, 50 , 9 + 0.5f}, 20000),
					v (new float[]{ 0 + 0.7f, 50 , 10 + 0.0f}, 30000)
					})
		};
		// Passing the saved level makes Upgrade skip payment and the cap check, so saved stats
		// return for free; a saved citizens level of 2 sets 13 lives and 6 second chances.
		for (int i = 1; i < upgrades.Length; i++) {
			upgrades[i].button = GameObject.Find ("UpgradeButton_" + i);
			upgrades[i].level = PlayerPrefs.GetInt ("upgrade_" + upgrades [i].name, 0);
			Upgrade(i, upgrades[i].level);
		}
		updateButtons ();
		resetChanged ();
	}

	/// <summary>
	/// Flags each upgrade that cannot be bought right now, either maxed or too costly.
	/// </summary>
	public void resetChanged() {
		for (int i = 1; i < changedUpgrade.Length; i++) {
			changedUpgrade [i] = upgrades [i].level >= upgrades [i].values.Length - 1 || !checkCost(i);
		}
	}

	/// <summary>
	/// True when an upgrade flagged at the last reset is now below the cap and affordable, such as
	/// after skins rose past its next price. Before Start the flags are null and the answer is
	/// false.
	/// </summary>
	public bool checkChanged() {
		if (changedUpgrade != null) {
			for (int i = 1; i < changedUpgrade.Length; i++) {
				if (changedUpgrade [i] && upgrades [i].level < upgrades [i].values.Length - 1 && checkCost(i)) {
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Recomputes flags and buttons against the current skins.
	/// </summary>
	public void Enable () {
		resetChanged ();	
		updateButtons ();
	}

	/// <summary>
	/// Child 0 of each button is the buy button with its image, and child 1 is an overlay shown
	/// only at the cap. A missing button is looked up by name again and skipped while absent.
	/// </summary>
	private void updateButtons() {
		bool hasChanged = false;
		if (upgrades != null) {
			for (int i = 1; i < upgrades.Length; i++) {
				if (upgrades [i].button == null) {
					upgrades [i].button = GameObject.Find ("UpgradeButton_" + i);
				}
				if (upgrades [i].button != null) {
					if (upgrades [i].level >= upgrades [i].values.Length - 1 || !checkCost (i)) {
						upgrades [i].button.transform.GetChild (0).GetComponent<Button> ().interactable = false;
						// At the cap the button is disabled but stays white; when it is merely
						// unaffordable it is greyed.
						if (upgrades [i].level >= upgrades [i].values.Length - 1) {
							upgrades [i].button.transform.GetChild (0).GetComponent<Image> ().color = Color.white;
							upgrades [i].button.transform.GetChild (1).GetComponent<Image> ().color = Color.white;
						} else {
							upgrades [i].button.transform.GetChild (0).GetComponent<Image> ().color = Color.gray;
							upgrades [i].button.transform.GetChild (1).GetComponent<Image> ().color = Color.gray;
							hasChanged = true;
						}
					} else {
						upgrades [i].button.transform.GetChild (0).GetComponent<Button> ().interactable = true;
						upgrades [i].button.transform.GetChild (0).GetComponent<Image> ().color = Color.white;
						upgrades [i].button.transform.GetChild (1).GetComponent<Image> ().color = Color.white;
						hasChanged = true;
					}
					// wm is the full bar width. Stat j uses child j+1 of the buy button: its child
					// 2 is sized to the current level and its child 1 to the next level, each as a
					// share of the last level's value.
					float wm = upgrades [i].button.transform.GetChild (0).GetChild (1).GetChild(0).GetComponent<RectTransform>().rect.width;
					float h = 0;
					if (upgrades [i].labels.Length > 0) {
						for (int j = 0; j < upgrades [i].labels [0].Length; j++) {
							// Grandpa at level 2 has damage label 9 against 36 at the cap, so the
							// current bar is a quarter of wm and the next-level bar is 12/36, a
							// third.
							float ww = (((float)upgrades[i].labels[upgrades[i].level][j] / (float)upgrades[i].labels[upgrades[i].labels.Length - 1][j]) * wm);
							upgrades [i].button.transform.GetChild (0).GetChild (j + 1).GetChild (2).GetComponent<RectTransform> ().sizeDelta = new Vector2 (ww, h);
							// At the cap there is no next row, so the preview bar keeps its
							// previous width.
							if (upgrades[i].labels.Length > upgrades[i].level + 1) {
								float ww2 = (((float)upgrades[i].labels[upgrades[i].level + 1][j] / (float)upgrades[i].labels[upgrades[i].labels.Length - 1][j]) * wm);
								upgrades [i].button.transform.GetChild (0).GetChild (j + 1).GetChild (1).GetComponent<RectTransform> ().sizeDelta = new Vector2(ww2, h);
							}
						}
					} else {
						// Without labels the real stats are scaled instead; citizens at level 0
						// have 11 of 30 lives, about 0.37 of wm.
						for (int j = 0; j < upgrades [i].values [0].values.Length; j++) {
							float ww = (upgrades [i].values [upgrades [i].level].values [j] / upgrades [i].values [upgrades [i].values.Length - 1].values [j]) * wm;
							upgrades [i].button.transform.GetChild (0).GetChild (j + 1).GetChild (2).GetComponent<RectTransform> ().sizeDelta = new Vector2 (ww, h);
							if (upgrades [i].values.Length > upgrades [i].level + 1) {
								float ww2 = (upgrades [i].values [upgrades [i].level + 1].values [j] / upgrades [i].values [upgrades [i].values.Length - 1].values [j]) * wm;
								upgrades [i].button.transform.GetChild (0).GetChild (j + 1).GetChild (1).GetComponent<RectTransform> ().sizeDelta = new Vector2 (ww2, h);
							}
						}
					}

					if (upgrades [i].level < upgrades [i].values.Length - 1) {
						float price = upgrades [i].values [upgrades [i].level + 1].price;
						// Prices of 1000 and up are shown in thousands, so 5000 reads 5K.
						upgrades [i].button.transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = price < 1000 ? price.ToString () : (price / 1000) + "K";
						upgrades [i].button.transform.GetChild (1).gameObject.SetActive (false);
					} else {
						upgrades [i].button.transform.GetChild (1).gameObject.SetActive (true);
					}
				}
			}
		}
		// Every redraw also resets the change flags, so checkChanged compares against this moment.
		resetChanged ();
	}

	private UItem v(float[] value, float price) {
		return new UItem (value, price);
	}

	/// <summary>
	/// True only for an index in range whose upgrade is below the cap and whose next row's price is
	/// within the player's skins.
	/// </summary>
	private bool checkCost (int upgrade) {
		if (upgrade >= 0 && upgrade < upgrades.Length && upgrades [upgrade].level < upgrades [upgrade].values.Length - 1) {
			return upgrades [upgrade].values [upgrades [upgrade].level + 1].price <= controller.playerInfo.getSkins ();
		} else {
			return false;
		}
	}

	/// <summary>
	/// Looks only at upgrade 2.
	/// </summary>
	public bool canBuySmth() {
		return checkCost (2);
	}

	// Update is called once per frame
	void Update () {
		skins.text = controller.playerInfo.getSkins().ToString ();
	}

	/// <summary>
	/// Reads the next row's price, so it expects an upgrade below the cap. The logos are ordered
	/// from upgrade 1, hence index - 1.
	/// </summary>
	public void ConfirmUpdate(int index) {
		Camera.main.GetComponent<GameController> ().hintNew.closeUpgrade ();
		Camera.main.GetComponent<GameController> ().snd_button.Play();
		confirmedIndex = index;
		confirmDialog.SetActive (true);
		confirmDialog.transform.GetChild (1).GetComponent<Image> ().sprite = logos [index - 1];
		float price = upgrades [index].values [upgrades [index].level + 1].price;
		// The localized format string takes the price, then the stat titles are appended with a
		// separator.
		string text = string.Format (Localizator.s ("improve_param"), (price < 1000 ? price.ToString () : (price / 1000) + "K"));
		// Without labels, one title is added per stat in the current row; with labels, titles are
		// added only while a next row exists.
		if (upgrades[index].labels.Length < 1) {
			UItem curLine = upgrades [index].values [upgrades [index].level];
			for (int i = 0; i < curLine.values.Length; i++) {
				text += Localizator.s (upgrades [index].titles[i]) + " & ";
			}
		} else if (upgrades[index].labels.Length > upgrades[index].level + 1) {
			for (int i = 0; i < upgrades[index].labels[upgrades[index].level].Length; i++) {
				text += Localizator.s (upgrades [index].titles[i]) + " & ";
			}
		}
		// Drops the trailing separator: two titles give "A & B & ", trimmed to "A & B".
		confirmDialog.transform.GetChild (2).GetComponent<Text> ().text = text.Substring(0, text.Length - 3);
	}

	/// <summary>
	/// Upgrade rechecks the cap and the price, so a confirm without enough skins changes nothing,
	/// yet the dialog still closes and both logging calls still run.
	/// </summary>
	public void Confirm() {
		Camera.main.GetComponent<GameController> ().snd_button.Play ();
		Upgrade (confirmedIndex);
		confirmDialog.SetActive (false);
		// The first event is skipped inside the editor; the second call is made in every case.
		if (!Application.isEditor) {
			FlurryAgent.Instance.logEvent("Upgraded", new System.Collections.Generic.Dictionary<string, string>() {{"id", confirmedIndex.ToString()}});
		}
		Camera.main.GetComponent<GoogleAnalyticsV3>().LogEvent (new EventHitBuilder ()
			.SetEventCategory("Upgrade")
			.SetEventAction("Reached")
			.SetEventLabel(confirmedIndex.ToString()));
	}

	public void CloseConfirm() {
		Camera.main.GetComponent<GameController> ().snd_button.Play();
		confirmDialog.SetActive (false);
	}

	/// <summary>
	/// A level of -1 asks Upgrade for the next row.
	/// </summary>
	public void Upgrade(int index) {
		Upgrade (index, -1);
	}

	/// <summary>
	/// Any level other than -1 is applied directly and is paid for only when above the current
	/// level.
	/// </summary>
	public void Upgrade(int index, int level) {
		// The level check excludes maxed upgrades, unless the saved level itself is reapplied.
		if (canUpgrade && index >= -1 && index < upgrades.Length && (upgrades[index].level < upgrades[index].values.Length - 1 || level == upgrades[index].level)) {
			if (level == -1) {
				level = upgrades [index].level + 1;
			}
			// Reapplying the current level passes whatever the skins. Citizens at level 0 with 150
			// skins: Upgrade(1) picks level 1 at price 100, pays it, and sets 12 lives and 5
			// second chances.
			if (upgrades [index].values[level].price <= controller.playerInfo.getSkins () || level == upgrades [index].level) {
				if (upgrades [index].level < level) {
					controller.playerInfo.paySkins ((int)upgrades [index].values [level].price);
				}
				switch (index) {
				case 1:
					controller.playerInfo.setLifes (upgrades [index].values [level].values [0]);
					controller.playerInfo.setSecondChance (upgrades [index].values [level].values [1]);
					break;
				case 2:
					controller.playerInfo.setDamage (upgrades [index].values [level].values [0]);
					controller.playerInfo.setDamageLow (upgrades [index].values [level].values [1]);
					controller.playerInfo.setSquare (upgrades [index].values [level].values [2]);
					controller.playerInfo.setAirspeed (upgrades [index].values [level].values [3]);
					break;
				case 3:
					controller.playerInfo.setVDamage (upgrades [index].values [level].values [0]);
					controller.playerInfo.setVSpeed (upgrades [index].values [level].values [1]);
					controller.playerInfo.setVRadius (upgrades [index].values [level].values [2]);
					break;
				// Any other index returns here before the level or save changes.
				default:
					return;
				}
				// The level is stored only after the stats are set, saved under "upgrade_" plus
				// the name.
				upgrades [index].level = level;
				PlayerPrefs.SetInt ("upgrade_" + upgrades [index].name, upgrades [index].level);
                updateButtons ();
			}
		}
	}
}
