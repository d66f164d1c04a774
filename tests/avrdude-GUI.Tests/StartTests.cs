using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace AvrdudeGui.Tests
{
	[Collection("window")]
	public class StartTests
	{
		[Fact]
		public void StartLoadsListsAndLogsChecks()
		{
			using (var h = new Harness())
			{
				try { h.Call("ShowSystem"); } catch (System.Exception e) { System.IO.File.WriteAllText("/tmp/exc.txt", e.ToString()); }
				System.IO.File.WriteAllText("/tmp/log.txt", h.Log);
				Assert.Contains("-- avrdude files (OK). --", h.Log);
				Assert.Contains("Get a supported programmer list. (OK)", h.Log);
				Assert.Contains("Get a supported Device list. (OK)", h.Log);
				Assert.Contains("ATmega328P (m328p)", h.Get<ComboBox>("DeviceComboBox").Items.Cast<object>().Select(o => o.ToString()));
				Assert.True(h.Get<GroupBox>("groupFlash").Enabled);
			}
		}
	}
}
