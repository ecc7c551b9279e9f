/*
 * Checks CupModel on its own. A cup is an array whose index 0 is the top slot and 0 means empty,
 * so liquid sits at the end of the array. Adding fills upward from the lowest empty slot, only as
 * far as there is room, and returns how much was added.
 */
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CupModelTests
{
    [Fact]
    public void TopRunPoursOntoAnEmptyCupAndStopsAtADifferentColour()
    {
        var source = new CupModel(new[] { 0, 2, 2, 1 });
        Assert.Equal(2, source.TopId(out int index));
        Assert.Equal(2, index);
        Assert.Equal(2, source.GetIdNum(2));
        var empty = new CupModel(new int[4]);
        Assert.True(empty.IsNull());
        Assert.Equal(0, empty.TopId(out index));
        Assert.Equal(2, empty.AddId(2, 2));
        Assert.Equal(new[] { 0, 0, 2, 2 }, empty.water);
        // Asking to remove 4 units of colour 2 clears only the two that are there and leaves the 1
        // at the bottom.
        source.RemoveId(2, 4);
        Assert.Equal(new[] { 0, 0, 0, 1 }, source.water);
    }

    [Fact]
    public void SameColourFillsOnlyTheRoomLeft()
    {
        var target = new CupModel(new[] { 0, 3, 3, 1 });
        Assert.False(target.IsMan());
        // Only index 0 is empty, so just 1 of the 3 requested units is added, and the return value
        // counts that 1.
        Assert.Equal(1, target.AddId(3, 3));
        Assert.Equal(new[] { 3, 3, 3, 1 }, target.water);
        Assert.True(target.IsMan());
        Assert.Equal(3, target.TopId(out int index));
        Assert.Equal(1, index);
        Assert.Equal(3, target.GetIdNum(3));
    }
}
