/*
 * Drives the upgrade shop's carousel. Awake shows the title for the first item and subscribes to
 * the coverflow's SelectedIndexChanged, so every selection change updates the title label. It then
 * fills the three soldier sprites and three tower sprites with textures loaded from Resources
 * under a Human or Orc folder. DfManagerInGame.Human picks the race for both textures and titles.
 * It must be set before Awake runs, because textures are loaded only there, while titles read it
 * again on each change.
 */
using UnityEngine;

public class ShopUpgrade : MonoBehaviour {
	public dfCoverflow scroller;
	public dfLabel lblTitleContainer;

	public dfTextureSprite textureSoldier1;
	public dfTextureSprite textureSoldier2;
	public dfTextureSprite textureSoldier3;

	public dfTextureSprite textureTower1;
	public dfTextureSprite textureTower2;
	public dfTextureSprite textureTower3;

	void Awake () {
		ChangeScroller(0);
		// Each selection change passes the new index straight to ChangeScroller.
		scroller.SelectedIndexChanged += (sender, value) =>
		{
			ChangeScroller(value);
		};

		if (DfManagerInGame.Human) {
			textureSoldier1.Texture = Resources.Load("ShopTextures/Human/human_1") as Texture;
			textureSoldier2.Texture = Resources.Load("ShopTextures/Human/human_2") as Texture;
			textureSoldier3.Texture = Resources.Load("ShopTextures/Human/human_3") as Texture;

			textureTower1.Texture = Resources.Load("ShopTextures/Human/HumanTowers/g1")as Texture;;
			textureTower2.Texture = Resources.Load("ShopTextures/Human/HumanTowers/c1")as Texture;;
			textureTower3.Texture = Resources.Load("ShopTextures/Human/HumanTowers/k1")as Texture;;


		} else {
			textureSoldier1.Texture = Resources.Load("ShopTextures/Orc/orc_1") as Texture;
			textureSoldier2.Texture = Resources.Load("ShopTextures/Orc/orc_2") as Texture;
			textureSoldier3.Texture = Resources.Load("ShopTextures/Orc/orc_3") as Texture;

			textureTower1.Texture = Resources.Load("ShopTextures/Orc/OrcTowers/g1")as Texture;;
			textureTower2.Texture = Resources.Load("ShopTextures/Orc/OrcTowers/c1")as Texture;;
			textureTower3.Texture = Resources.Load("ShopTextures/Orc/OrcTowers/th1")as Texture;;
		}
	}

	/// <summary>
	/// Maps a carousel index to its title. Indices 0 to 2 are the three towers and 3 to 5 the three
	/// units, whose names differ by race; for example, 3 is Footman or Grunt. Any other index,
	/// including a negative one, falls back to Guard Tower.
	/// </summary>
	private void ChangeScroller(int index)
	{


		switch(index){
		case 0:
			if (DfManagerInGame.Human) {
				lblTitleContainer.Text = "Guard Tower";		
			} else {
				lblTitleContainer.Text = "Guard Tower 1";
			}
			break;
		case 1:
			if (DfManagerInGame.Human) {
				lblTitleContainer.Text = "Cannonball Tower";
			} else {
				lblTitleContainer.Text = "Cannonball Tower";
			}
			break;
		case 2:
			if (DfManagerInGame.Human) {
				lblTitleContainer.Text = "Catapult Tower";
			} else {
				lblTitleContainer.Text = "Catapult Tower";
			}
			break;
		case 3:
			if (DfManagerInGame.Human) {
				lblTitleContainer.Text = "Footman";
			} else {
				lblTitleContainer.Text = "Grunt";
			}
			break;
		case 4:
			if (DfManagerInGame.Human) {
				lblTitleContainer.Text = "Knight";
			} else {
				lblTitleContainer.Text = "Chieftan";
			}
			break;
		case 5:
			if (DfManagerInGame.Human) {
				lblTitleContainer.Text = "Paladin";
			} else {
				lblTitleContainer.Text = "Warlord";
			}
			break;
		default:
			if (DfManagerInGame.Human) {
				lblTitleContainer.Text = "Guard Tower";
			} else {
				lblTitleContainer.Text = "Guard Tower";
			}
			break;
		}
	}


}
