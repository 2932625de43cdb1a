using SelsaVan;
using Xunit;

namespace DriveSupportTool.Tests
{
    public class Rs422LinkTests
    {
        [Fact]
        public void Rs422LinkWithoutModbusxDllStaysClosed()
        {
            // As CommManager makes it and ONLINE_MODBUS / CloseConnection use it; Modbusx.dll is not here.
            var modBus = new Modbusx();
            modBus.SetNodeAddress("1");
            Assert.False(modBus.OpenConnection());
            modBus.CloseConnection();
            Assert.False(modBus.isOpenConnection());
        }
    }
}
