using Xunit;
public class SmokeTests : Game
{
    [Fact]
    public void GarageOpens() { Open("Garage", 10); Assert.Empty(UnityEngine.Host.Exceptions); }
}
