/*
 * Drives the shop scene with mouse input lines, checking what is printed after each click, and
 * checks texture scaling through a call line.
 */
using Xunit;

public class ShopTests : Play
{
    [Fact]
    public void InitThenBuyEndsUnpaidAndTheButtonComesBack()
    {
        Start("shop");
        Assert.Contains("button \"Init\"", Run("move 100 580", "show"));
        Assert.Contains("AM_INIT_ERROR_NONE", Run("down 100 580", "up 100 580"));
        Assert.Contains("label \"Initializing...\"", Run("move 100 580", "show"));
        // Every click is at the same point, where the Init button, the status labels and the Buy
        // button each appear in turn.
        Assert.Contains("True", Run("down 100 580", "up 100 580"));
        Assert.Contains("label \"Buying...\"", Run("move 100 580", "show"));
        Assert.Contains("button \"Buy Super Bomb\"", Run("move 100 580", "show"));

        // Stays null until the callback runs, so Assert.False(paid) fails both when no result
        // arrives and when the result is true.
        bool? paid = null;
        DM3D_Purchase.BuyItem(DM3D_ITEM.DM3D_ITEM_SUPERBOMB, result => paid = result);
        Run("move 0 0");
        Assert.False(paid);
    }

    [Fact]
    public void ScaleSamplesTheSourceBilinearlyAtTheTargetsSteps()
    {
        Start("shop");
        Assert.Contains("TextureScale.Scale: 4x1 RGBA(0.500, 0.500, 0.000, 1.000) RGBA(0.000, 0.500, 0.000, 1.000) RGBA(0.500, 0.500, 0.000, 1.000) RGBA(1.000, 0.500, 0.000, 1.000)",
            Run("call TextureScale.Scale 2 2 4 1"));
    }
}
