/*
 * Covers three pieces of the scene: the grid that sizes its cells from its rect, the background
 * slideshow, and the ad shown at startup. Each test starts from the scene SceneTest builds, and
 * every Run line must make Program.Run return null.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

// Jobs 11 to 13: the auto grid, the background slideshow and the ad.
public class UiTests : SceneTest
{
	Vector2 cell { get { return Get<AutoGridLayout>("Grid").cellSize; } }
	Image background { get { return Get<Image>("Background"); } }

	[Fact]
	public void AutoGrid_SharesTheRectAmongTheColumns()
	{
		Run("0.1");
		// The expected width is (400 − 10 − 20) / 3 ≈ 123.333. The height takes the same shape
		// over 300 with three rows. Precision 3 compares to three decimals.
		Assert.Equal((400f - 10f - 2 * 10f) / 3f, cell.x, 3);
		Assert.Equal((300f - 10f - 2 * 10f) / 3f, cell.y, 3);
		// With Cell7 hidden the expected row count falls from 3 to 2, so the height becomes (300 −
		// 10 − 10) / 2 = 140.
		Run("set Cell7 active false");
		Run("0.1");
		Assert.Equal((300f - 10f - 10f) / 2f, cell.y, 3);
	}

	[Fact]
	public void AutoGrid_ByRowsSharesTheRectAmongTheRows()
	{
		Run("set Grid m_IsColumn false");
		Run("set Grid m_Row 2");
		Run("0.1");
		// Two rows give four columns here: the width is (400 − 10 − 30) / 4 = 90 and the height is
		// 280 / 2 = 140.
		Assert.Equal((400f - 10f - 3 * 10f) / 4f, cell.x, 3);
		Assert.Equal((300f - 10f - 10f) / 2f, cell.y, 3);
	}

	[Fact]
	public void AutoGrid_CountsZeroOrLessAsOne()
	{
		Run("set Grid m_Column 0");
		Run("0.1");
		// A count of 0, or −2 below, is expected to act as one, with no gap term: 390 wide and 290
		// high.
		Assert.Equal(400f - 10f, cell.x, 3);
		Run("set Grid m_IsColumn false");
		Run("set Grid m_Row -2");
		Run("0.1");
		Assert.Equal(300f - 10f, cell.y, 3);
	}

	[Fact]
	public void BackgroundSlideshow_ChangesTheBackgroundEveryChangeTimeWithFades()
	{
		Sprite first = background.sprite;
		// After 5.1 s the next half second dims the alpha while the old sprite stays. The sprite
		// swaps in the half second after that, and then the alpha rises again.
		Run("5.1");
		float before = background.color.a;
		Run("0.5");
		Assert.True(background.color.a < before);
		Assert.Equal(first, background.sprite);
		Run("0.5");
		Assert.NotEqual(first, background.sprite);
		float after = background.color.a;
		Run("0.5");
		Assert.True(background.color.a > after);
		int changes = 0;
		// Sixty steps of 0.5 s span 30 more seconds, in which exactly five sprite changes are
		// expected.
		for (int i = 0; i < 60; i++)
		{
			Sprite shown = background.sprite;
			Run("0.5");
			if (background.sprite != shown)
				changes++;
		}
		Assert.Equal(5, changes);
	}

	[Fact]
	public void BackgroundSlideshow_RepeatsTheOnlyBackground()
	{
		Sprite only = new Sprite { name = "Only" };
		// With a single entry, each change after 13 s must land on that same sprite.
		Get<BackgroundSwitcher>("Background").backgrounds = new[] { only };
		Run("13");
		Assert.Equal(only, background.sprite);
	}

	[Fact]
	public void Ad_IsShownOnAwakeWhenOneIsReady()
	{
		Assert.Equal(1, Advertisement.shown);
	}

	[Fact]
	public void Ad_NothingIsShownWhenNoneIsReady()
	{
		// The scene built by the constructor is dropped. Rebuilding with no ad ready makes the
		// startup run again, and it must show nothing.
		Host.Reset();
		Advertisement.ready = false;
		Scene.Build();
		Assert.Equal(0, Advertisement.shown);
	}
}
