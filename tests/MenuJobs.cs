using Xunit;

public class MenuJobs
{
	[Fact]
	public void StartReachesTheMainMenu()
	{
		using (HostRun host = new HostRun())
		{
			string o = host.Run("show");
			Assert.Contains("scene: main_start_UI", o);
			Assert.Contains("UI_MainMenu", o);
		}
	}
}
