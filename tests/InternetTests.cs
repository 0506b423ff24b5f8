/*
 * Checks the network helpers of TEInternet against what System.Net reports on the same machine:
 * connection state, local IP address, MAC address and the date fetched from the internet. The
 * connection answers are compared with a separate count of interfaces that are up. The date is
 * checked against a window taken around the call and shifted by the São Paulo offset.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using CalneRio.NUCLEO;
using Xunit;

public class InternetTests
{
    /// <summary>
    /// True when any interface is up and is neither loopback nor tunnel, which is the rule
    /// EstaConectado2 is expected to follow.
    /// </summary>
    static bool AlgumaInterfaceAtiva()
    {
        return NetworkInterface.GetAllNetworkInterfaces().Any(ni => ni.OperationalStatus == OperationalStatus.Up
            && ni.NetworkInterfaceType != NetworkInterfaceType.Loopback && ni.NetworkInterfaceType != NetworkInterfaceType.Tunnel);
    }

    [Fact]
    public void EstadoDaRedeEnderecoEMac()
    {
        Assert.Equal(AlgumaInterfaceAtiva(), TEInternet.EstaConectado2());
        // Uma interface desligada depois das outras não muda a resposta.
        Process.Start(new ProcessStartInfo("ip", "link add nucv0 type veth peer name nucv1") { UseShellExecute = false }).WaitForExit();
        try
        {
            // Assumes the newly added interface is listed last.
            Assert.Equal("Down", NetworkInterface.GetAllNetworkInterfaces().Last().OperationalStatus.ToString());
            Assert.Equal(AlgumaInterfaceAtiva(), TEInternet.EstaConectado2());
        }
        finally
        {
            Process.Start(new ProcessStartInfo("ip", "link del nucv0") { UseShellExecute = false }).WaitForExit();
        }
        // The expected IP is the first address the host name resolves to.
        Assert.Equal(Dns.GetHostAddresses(Dns.GetHostName())[0].ToString(), TEInternet.ObtemIp());
        string mac = TEInternet.ObtemMacAdress();
        Assert.Contains(mac, NetworkInterface.GetAllNetworkInterfaces().Select(ni => ni.GetPhysicalAddress().ToString()));
        // Twelve characters are six bytes written as hex digits with no separators, the form
        // PhysicalAddress.ToString gives.
        Assert.Equal(12, mac.Length);
    }

    [Fact]
    public void ConexaoPelaWininetEHoraDeSaoPaulo()
    {
        // Unlike AlgumaInterfaceAtiva, tunnel interfaces count as active here.
        bool algumaAtiva = NetworkInterface.GetAllNetworkInterfaces().Any(ni => ni.OperationalStatus == OperationalStatus.Up
            && ni.NetworkInterfaceType != NetworkInterfaceType.Loopback);
        Assert.Equal(algumaAtiva, TEInternet.EstaConectado());

        DateTime antes = DateTime.UtcNow;
        DateTime data = TEInternet.ObterDataDaInternet();
        DateTime depois = DateTime.UtcNow;
        // The offset is taken at the moment before the call and must be minus three hours, so if
        // antes is 15:00 UTC the returned date must be between 12:00 and depois minus three hours.
        TimeSpan fuso = TimeZoneInfo.FindSystemTimeZoneById("E. South America Standard Time").GetUtcOffset(antes);
        Assert.Equal(TimeSpan.FromHours(-3), fuso);
        Assert.InRange(data, antes + fuso, depois + fuso);
    }
}
