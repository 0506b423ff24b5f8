/*
 * Tests TEHardwarePc against the System.Management stub, whose instances each test sets with
 * ManagementClass.DescreveInstancias, and against the registry for the processor name. Every
 * DescreveInstancias call replaces the class's instances in a static table that outlives the test.
 * The steps must therefore run in the order written, and later reads see only the last
 * description.
 */
using System;
using System.Collections.Generic;
using System.Management;
using Evmerio.Nucleo;
using Microsoft.Win32;
using Xunit;

public class HardwareTests
{
    /// <summary>
    /// Builds a full Win32_BIOS instance with WMI's value types, such as UInt16 arrays and nulls.
    /// Each call builds a new dictionary, so a test can remove keys without touching the others.
    /// </summary>
    static Dictionary<string, object> Bios()
    {
        return new Dictionary<string, object>
        {
            { "SerialNumber", "SN-123" }, { "SMBIOSBIOSVersion", "1.2.3" }, { "ReleaseDate", "20240115000000.000000+000" },
            { "BiosCharacteristics", new UInt16[] { 7, 11 } }, { "BIOSVersion", new[] { "VBOX - 1" } }, { "BuildNumber", null },
            { "Caption", "Default System BIOS" }, { "CodeSet", null }, { "CurrentLanguage", "en|US|iso8859-1" },
            { "Description", "Default System BIOS" }, { "IdentificationCode", null }, { "InstallableLanguages", (UInt16)1 },
            { "InstallDate", null }, { "LanguageEdition", null }, { "ListOfLanguages", new[] { "en|US|iso8859-1" } },
            { "Manufacturer", "Fabricante" }, { "Name", "Default System BIOS" }, { "OtherTargetOS", null }, { "PrimaryBIOS", true },
            { "SMBIOSMajorVersion", (UInt16)2 }, { "SMBIOSMinorVersion", (UInt16)5 }, { "SMBIOSPresent", true },
            { "SoftwareElementID", "Default System BIOS" }, { "SoftwareElementState", (UInt16)3 }, { "Status", "OK" },
            { "TargetOperatingSystem", (UInt16)0 }, { "Version", "VBOX - 1" }
        };
    }

    [Fact]
    public void InformacoesDaBiosEDoSistema()
    {
        ManagementClass.DescreveInstancias("Win32_BIOS", Bios());
        List<string> bios = TEHardwarePc.GetAllBiosInformation();
        // The list opens with the header, the serial number, the SMBIOS version and the raw
        // release date.
        Assert.Equal(new[] { "\nINFORMAÇÕES DA BIOS....", "SN-123", "1.2.3", "Release Date: 20240115000000.000000+000" }, bios.GetRange(0, 4));
        Assert.Contains("\nPrimaryBIOS: True", bios);
        Assert.Contains("\nSMBIOSMajorVersion: 2", bios);
        // The last entry is ReleaseDate turned into local time. The "+000" offset means UTC, so
        // 2024-01-15 00:00 UTC is shown as dd-MMM-yyyy in the machine's zone.
        Assert.Equal("\nData: " + new DateTime(2024, 1, 15, 0, 0, 0, DateTimeKind.Utc).ToLocalTime().ToString("dd-MMM-yyyy"), bios[bios.Count - 1]);
        Assert.Equal("SN-123", TEHardwarePc.GetBiosSrialNumberInformation());

        var incompleta = Bios();
        incompleta.Remove("Caption");
        ManagementClass.DescreveInstancias("Win32_BIOS", incompleta);
        // Removing only Caption replaces that last entry with "Não tem".
        Assert.Equal("Não tem", TEHardwarePc.GetAllBiosInformation()[TEHardwarePc.GetAllBiosInformation().Count - 1]);
        ManagementClass.DescreveInstancias("Win32_BIOS");
        // With no instances, only the header is left and the serial number is empty.
        Assert.Equal(new[] { "\nINFORMAÇÕES DA BIOS...." }, TEHardwarePc.GetAllBiosInformation());
        Assert.Equal("", TEHardwarePc.GetBiosSrialNumberInformation());

        ManagementClass.DescreveInstancias("Win32_OperatingSystem", new Dictionary<string, object>
            { { "Caption", "Debian GNU/Linux" }, { "OSArchitecture", "64-bit" }, { "CSDVersion", null } });
        // The null CSDVersion adds no line.
        Assert.Equal(new[] { "INFORMAÇÕES DO SISTEMA OPERACIONAL....\n", "Operating System Name  :  Debian GNU/Linux",
            "Operating System Architecture  :  64-bit" }, TEHardwarePc.GetOperatingSystemInfo());
        // The single-string form drops the header and ends each line with "\n".
        Assert.Equal("Operating System Name  :  Debian GNU/Linux\nOperating System Architecture  :  64-bit\n",
            TEHardwarePc.GetOperatingSystemInfoUnico());
        Assert.Equal(Environment.MachineName, TEHardwarePc.GetNomeComputador());
    }

    [Fact]
    public void ProcessadorDiscoEPlacaDeRede()
    {
        using (var chave = Registry.LocalMachine.CreateSubKey(@"Hardware\Description\System\CentralProcessor\0"))
            chave.SetValue("ProcessorNameString", "Processador de Teste");
        // The processor name is read from this registry key, not from WMI.
        Assert.Equal(new[] { "\n\nNOME DO PROCESSADOR....", "Processador de Teste" }, TEHardwarePc.GetProcessorInfo());

        ManagementClass.DescreveInstancias("Win32_Processor", new Dictionary<string, object> { { "ProcessorId", "BFEBFBFF000906EA" } });
        Assert.Equal("BFEBFBFF000906EA", TEHardwarePc.GetCPUId());
        ManagementClass.DescreveInstancias("Win32_Processor", new Dictionary<string, object>());
        // An instance without ProcessorId throws, while no instance at all gives an empty string.
        Assert.StartsWith("Não encontrou a CPU: ", Assert.Throws<Exception>(() => TEHardwarePc.GetCPUId()).Message);
        ManagementClass.DescreveInstancias("Win32_Processor");
        Assert.Equal("", TEHardwarePc.GetCPUId());

        ManagementClass.DescreveInstancias("Win32_LogicalDisk",
            new Dictionary<string, object> { { "DeviceID", "D:" }, { "VolumeSerialNumber", "0A1B2C3D" } });
        // The letter "D" finds the instance whose DeviceID is "D:".
        Assert.Equal("0A1B2C3D", TEHardwarePc.GetVolumeSerial("D"));
        Assert.StartsWith("Volume não encontrado. - ", Assert.Throws<Exception>(() => TEHardwarePc.GetVolumeSerial("")).Message);
        // Without an argument, drive C is read, and no C: instance is described yet.
        Assert.Throws<Exception>(() => TEHardwarePc.GetVolumeSerial());
        ManagementClass.DescreveInstancias("Win32_LogicalDisk",
            new Dictionary<string, object> { { "DeviceID", "C:" }, { "VolumeSerialNumber", "11112222" } });
        Assert.Equal("11112222", TEHardwarePc.GetVolumeSerial());

        ManagementClass.DescreveInstancias("Win32_NetworkAdapterConfiguration",
            new Dictionary<string, object> { { "IPEnabled", false }, { "MacAddress", null } },
            new Dictionary<string, object> { { "IPEnabled", true }, { "MacAddress", "02:FC:00:00:00:01" } },
            new Dictionary<string, object> { { "IPEnabled", true }, { "MacAddress", "02:FC:00:00:00:02" } });
        // Only the first adapter with IPEnabled true counts, and its colons become spaces:
        // 02:FC:00:00:00:01 gives 02 FC 00 00 00 01.
        Assert.Equal(new[] { "\nMAC ADDRESS....", "02 FC 00 00 00 01" }, TEHardwarePc.GetMACAddress());
        ManagementClass.DescreveInstancias("Win32_NetworkAdapterConfiguration", new Dictionary<string, object> { { "MacAddress", "x" } });
        // An adapter without IPEnabled yields "não tem".
        Assert.Equal(new[] { "\nMAC ADDRESS....", "não tem" }, TEHardwarePc.GetMACAddress());
    }
}
