// The rules the jobs rest on: time text, stars, level bounds, speeds, and purchases refused when coins are short.
using Xunit;

public class RulesTests : Play {
	[Fact]
	public void minutesToStringWritesMinutesAndTwoDigitSeconds() {
		Assert.Equal("0:00", GlobalFunction.minutesToString(0));
		Assert.Equal("0:09", GlobalFunction.minutesToString(9.7f));
		Assert.Equal("1:05", GlobalFunction.minutesToString(65));
		Assert.Equal("1:30", GlobalFunction.minutesToString(90));
		Assert.Equal("2:00", GlobalFunction.minutesToString(120));
	}

	[Fact]
	public void starsFollowTheTimeLeftAndLevelTablesHaveBounds() {
		// Level 1 stars grow with time left: 0 gives 1, 6.75 gives 3, and 13.5 or more gives the
		// cap of 5.
		Assert.Equal(1, LevelRes.getLevelStar(1, 0));
		Assert.Equal(3, LevelRes.getLevelStar(1, 6.75f));
		Assert.Equal(5, LevelRes.getLevelStar(1, 13.5f));
		Assert.Equal(5, LevelRes.getLevelStar(1, 45));
		Assert.Equal(200, LevelRes.getLevelLength(1));
		Assert.Equal(1000, LevelRes.getLevelLength(20));
		// Levels outside 1 to 20 fall back to 99999999 for both length and time.
		Assert.Equal(99999999, LevelRes.getLevelLength(0));
		Assert.Equal(99999999, LevelRes.getLevelLength(21));
		Assert.Equal(99999999, LevelRes.getLevelTime(21));
	}

	[Fact]
	public void moveSpeedRisesWithinAPageAndFromPageToPage() {
		// Speed rises within a page (4.5, 4.9, ... 6 at level 4), and level 6 opens the next page
		// at 5.4, above level 1 yet below level 4.
		Assert.Equal(4.5f, GlobalRes.getMoveSpeed(1), 3);
		Assert.Equal(4.9f, GlobalRes.getMoveSpeed(2), 3);
		Assert.Equal(6f, GlobalRes.getMoveSpeed(4), 3);
		Assert.Equal(5.4f, GlobalRes.getMoveSpeed(6), 3);
		Assert.Equal(7.2f, GlobalRes.getMoveSpeed(16), 3);
	}

	[Fact]
	public void purchasesAreRefusedWhenCoinsAreShort() {
		launch();
		// 999 coins is refused for all four purchases and leaves coins, item level, hearts and
		// parts unchanged; 1000 is accepted and spends all of it.
		user.myCoin = 999;
		Assert.False(user.buyItem(1));
		Assert.False(user.incMaxHP());
		Assert.False(user.buyCharPart(GlobalRes.HEAD_TYPE, 1));
		Assert.False(user.buyCharPart(GlobalRes.BODY_TYPE, 1));
		Assert.Equal(999, user.myCoin);
		Assert.Equal(0, user.myItemLevel[1]);
		Assert.Equal(1, user.myMaxHP);
		Assert.False(user.hasCharPart(GlobalRes.HEAD_TYPE, 1));

		user.myCoin = 1000;
		Assert.True(user.buyItem(1));
		Assert.Equal(1, user.myItemLevel[1]);
		Assert.Equal(0, user.myCoin);
		// At ITEM_MAX_LEVEL the purchase still returns true with 0 coins and takes nothing.
		user.myItemLevel[1] = GlobalRes.ITEM_MAX_LEVEL;
		Assert.True(user.buyItem(1));
		Assert.Equal(0, user.myCoin);
	}
}
