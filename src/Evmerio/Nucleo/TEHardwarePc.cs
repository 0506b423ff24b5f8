/*
 * Reads details of the local Windows machine (BIOS, operating system, processor name, volume
 * serial, MAC address, processor id and machine name), mostly through WMI queries from
 * System.Management and once through the registry. The methods are static, share no state and can
 * be called in any order. The list-returning methods put a heading text first and then add one
 * entry per value, while the string-returning ones give a single value. Failures are handled per
 * method: some append a fallback entry, one returns what it had, some rethrow with a Portuguese
 * message, and the operating-system and processor readers catch nothing.
 */
using System;
using System.Collections.Generic;
using System.Management;

namespace Evmerio.Nucleo
{
    public class TEHardwarePc
    {
        /// BIOS
        public static List<string> GetAllBiosInformation()
        {
            // Holds the ReleaseDate text in WMI datetime format so it can be parsed into a
            // DateTime after the other entries are added.
            var release = "";

            List<string> biosInfo = new List<string>();
            biosInfo.Add("\nINFORMAÇÕES DA BIOS....");
            try
            {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_BIOS");

                // Each Win32_BIOS instance adds its own run of about thirty entries, so several
                // instances give repeated runs one after another.
                foreach (ManagementObject wmi in searcher.Get())
                {
                    // The first two entries are the bare serial and version with no label; the
                    // same values come again later with labels.
                    biosInfo.Add((string)wmi["SerialNumber"]);
                    biosInfo.Add((string)wmi["SMBIOSBIOSVersion"]);

                    release = (string)wmi["ReleaseDate"];
                    biosInfo.Add("Release Date: " + release);

                    // Array properties are cast to arrays, and ?? swaps a null for an empty array
                    // so String.Join gives empty text instead of failing.
                    biosInfo.Add("\nBiosCharacteristics " + String.Join(", ", ((UInt16[])wmi["BiosCharacteristics"]) ?? new UInt16[0]));
                    biosInfo.Add("\nBIOSVersion: " + String.Join(", ", ((String[])wmi["BIOSVersion"]) ?? new String[0]));
                    biosInfo.Add("\nBuildNumber: " + (string)wmi["BuildNumber"]);
                    biosInfo.Add("\nCaption: " + (string)wmi["Caption"]);
                    biosInfo.Add("\nCodeSet: " + (string)wmi["CodeSet"]);
                    biosInfo.Add("\nCurrentLanguage: " + (string)wmi["CurrentLanguage"]);
                    biosInfo.Add("\nDescription: " + (string)wmi["Description"]);
                    biosInfo.Add("\nIdentificationCode: " + (string)wmi["IdentificationCode"]);
                    // A null property casts to a null nullable whose ToString is empty, so the
                    // label is added with nothing after it.
                    biosInfo.Add("\nInstallableLanguages: " + ((UInt16?)wmi["InstallableLanguages"]).ToString());
                    biosInfo.Add("\nInstallDate: " + ((DateTime?)wmi["InstallDate"]).ToString());
                    biosInfo.Add("\nLanguageEdition: " + (string)wmi["LanguageEdition"]);
                    biosInfo.Add("\nListOfLanguages: " + String.Join(", ", ((String[])wmi["ListOfLanguages"]) ?? new String[0]));
                    biosInfo.Add("\nManufacturer: " + (string)wmi["Manufacturer"]);
                    biosInfo.Add("\nName: " + (string)wmi["Name"]);
                    biosInfo.Add("\nOtherTargetOS: " + (string)wmi["OtherTargetOS"]);
                    biosInfo.Add("\nPrimaryBIOS: " + ((bool?)wmi["PrimaryBIOS"]).ToString());
                    biosInfo.Add("\nReleaseDate: " + (string)wmi["ReleaseDate"]);
                    biosInfo.Add("\nSerialNumber: " + (string)wmi["SerialNumber"]);
                    biosInfo.Add("\nSMBIOSBIOSVersion: " + (string)wmi["SMBIOSBIOSVersion"]);
                    biosInfo.Add("\nSMBIOSMajorVersion: " + ((UInt16?)wmi["SMBIOSMajorVersion"]).ToString());
                    biosInfo.Add("\nSMBIOSMinorVersion: " + ((UInt16?)wmi["SMBIOSMinorVersion"]).ToString());
                    biosInfo.Add("SMBIOSPresent: " + ((bool?)wmi["SMBIOSPresent"]).ToString());//returns the current SMBIOSPresent value
                    biosInfo.Add("\nSoftwareElementID: " + (string)wmi["SoftwareElementID"]);
                    biosInfo.Add("\nSoftwareElementState: " + ((UInt16?)wmi["SoftwareElementState"]).ToString());
                    biosInfo.Add("\nStatus: " + (string)wmi["Status"]);
                    biosInfo.Add("\nTargetOperatingSystem: " + ((UInt16?)wmi["TargetOperatingSystem"]).ToString());
                    biosInfo.Add("\nVersion: " + (string)wmi["Version"]);

                    // Parses the DMTF text kept in release; a null or malformed value throws here
                    // and falls to the catch below, after this instance's other entries were
                    // already added.
                    DateTime dataRelease = ManagementDateTimeConverter.ToDateTime(release);
                    biosInfo.Add("\nData: " + dataRelease.ToString("dd-MMM-yyyy"));
                }

            }
            catch (Exception ex)
            {
                // Entries added before the exception stay in the list and this fallback text comes
                // after them.
                biosInfo.Add("Não tem");
            }

            return biosInfo;
        }

        public static string GetBiosSrialNumberInformation()
        {
            string release = "";

            try
            {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_BIOS");

                foreach (ManagementObject wmi in searcher.Get())
                {
                    // Each instance overwrites the value, so the last one read is returned; a null
                    // SerialNumber makes the result null, and no instance or a failed query gives
                    // the empty string.
                    release = (string)wmi["SerialNumber"];
                }

            }
            catch (Exception ex)
            {

            }

            return release;
        }


        /// Procura pelo sistema operacional
        public static List<string> GetOperatingSystemInfo()
        {
            List<string> osInfo = new List<string>();
            osInfo.Add("INFORMAÇÕES DO SISTEMA OPERACIONAL....\n");

            // No try block here, so a WMI failure reaches the caller.
            ManagementObjectSearcher mos = new ManagementObjectSearcher("select * from Win32_OperatingSystem");

            foreach (ManagementObject managementObject in mos.Get())
            {
                // Each property is checked for null before ToString, and a missing one adds no
                // line at all.
                if (managementObject["Caption"] != null)
                {
                    osInfo.Add("Operating System Name  :  " + managementObject["Caption"].ToString());
                }

                if (managementObject["OSArchitecture"] != null)
                {
                    osInfo.Add("Operating System Architecture  :  " + managementObject["OSArchitecture"].ToString());
                }

                if (managementObject["CSDVersion"] != null)
                {
                    osInfo.Add("Operating System Service Pack   :  " + managementObject["CSDVersion"].ToString());
                }
            }

            return osInfo;
        }


        /// <summary>
        /// Builds the same three labelled lines as GetOperatingSystemInfo but joins them into one
        /// string, each ending in a newline; it returns empty text when nothing is found.
        /// </summary>
        public static string GetOperatingSystemInfoUnico()
        {
            string retorno = "";

            ManagementObjectSearcher mos = new ManagementObjectSearcher("select * from Win32_OperatingSystem");

            foreach (ManagementObject managementObject in mos.Get())
            {
                if (managementObject["Caption"] != null)
                {
                    retorno = retorno + "Operating System Name  :  " + managementObject["Caption"].ToString() + "\n";
                }

                if (managementObject["OSArchitecture"] != null)
                {
                    retorno = retorno + "Operating System Architecture  :  " + managementObject["OSArchitecture"].ToString() + "\n";
                }

                if (managementObject["CSDVersion"] != null)
                {
                    retorno = retorno + "Operating System Service Pack   :  " + managementObject["CSDVersion"].ToString() + "\n";
                }
            }

            return retorno;
        }


        public static List<string> GetProcessorInfo()
        {

            List<string> processorInfo = new List<string>();
            processorInfo.Add("\n\nNOME DO PROCESSADOR....");

            // Opens only the registry key for processor 0, read-only, so one name is read however
            // many processors exist.
            Microsoft.Win32.RegistryKey chaveDoProcessador = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Hardware\Description\System\CentralProcessor\0", Microsoft.Win32.RegistryKeyPermissionCheck.ReadSubTree);

            // The ?. leaves the list holding only its heading when the key or the value is
            // missing.
            if (chaveDoProcessador?.GetValue("ProcessorNameString") != null)
            {
                processorInfo.Add(chaveDoProcessador.GetValue("ProcessorNameString").ToString());
            }

            return processorInfo;
        }



        /// DISCO RIGIDO
        public static string GetVolumeSerial(string strDriveLetter)
        {
            string result = "";
            try
            {
                //if drive letter not specified then use drive C
                if (strDriveLetter == "" || strDriveLetter == null)
                {
                    // A null or empty letter falls back to C; the letter then gets a colon to form
                    // the device id, so "D" queries deviceid="D:".
                    strDriveLetter = "C";
                }
                ManagementObject disk = new ManagementObject(@"win32_logicaldisk.deviceid=""" + strDriveLetter + @":""");
                // Get loads the disk's properties; an unknown drive throws here, and a null serial
                // throws on ToString, and both are rethrown below as one Exception carrying the
                // original message.
                disk.Get();
                result = disk["VolumeSerialNumber"].ToString();
            }
            catch (Exception ex)
            {
                throw new Exception("Volume não encontrado. - " + ex.Message);
            }
            return result;
        }



        public static string GetVolumeSerial()
        {
            string result = "";

            // Sets the search order: C first, then D to Z, with A and B last.
            string letras = "CDEFGHIJKLMNOPQRSTUVWXYZAB";

            try
            {

                // A lookup that throws ends the loop and is rethrown, so letters after it are not
                // tried.
                foreach (char letra in letras)
                { 
                    ManagementObject disk = new ManagementObject(@"win32_logicaldisk.deviceid=""" + letra.ToString() + @":""");
                    disk.Get();

                    result = disk["VolumeSerialNumber"].ToString();

                    // Stops at the first drive whose serial is not empty.
                    if (!string.IsNullOrEmpty(result))
                        break;
                }

            }
            catch (Exception ex)
            {
                throw new Exception("Volume não encontrado. - " + ex.Message);
            }
            return result;
        }


        /// MAC-ADDRESS
        public static List<string> GetMACAddress()
        {
            List<string> macAddress = new List<string>();

            macAddress.Add("\nMAC ADDRESS....");
            try
            {
                ManagementClass managementClass = new ManagementClass("Win32_NetworkAdapterConfiguration");
                ManagementObjectCollection managementCollection = managementClass.GetInstances();


                string enderecoMac = string.Empty;
                foreach (ManagementObject managementObject in managementCollection)
                {
                    // Keeps the MAC of the first IP-enabled adapter only; once it is set, the
                    // short-circuit skips the IPEnabled cast for later adapters.
                    if (enderecoMac == String.Empty && (bool)managementObject["IPEnabled"] == true)
                    {
                        enderecoMac = managementObject["MacAddress"].ToString();
                    }

                    // Each adapter object is disposed inside the loop, including those not used.
                    managementObject.Dispose();
                }

                // Colons become spaces, so "AA:BB:CC" is stored as "AA BB CC"; with no IP-enabled
                // adapter an empty string is added.
                enderecoMac = enderecoMac.Replace(":", " ");

                macAddress.Add(enderecoMac);

            }
            catch (Exception)
            {
                // Any exception while reading, such as a null IPEnabled failing the bool cast,
                // adds this fallback instead of a MAC.
                macAddress.Add("não tem");
            }

            return macAddress;
        }


        public static string GetCPUId()
        {
            string cpuInfo = String.Empty;
            try
            {
                ManagementClass managementClass = new ManagementClass("Win32_Processor");
                ManagementObjectCollection managementObjectCollection = managementClass.GetInstances();

                foreach (ManagementObject managementObject in managementObjectCollection)
                {
                    // Only the first processor's id is kept; later instances are skipped because
                    // cpuInfo is no longer empty.
                    if (cpuInfo == String.Empty)
                    {
                        // A null ProcessorId throws on ToString and is rethrown below with the
                        // Portuguese message.
                        cpuInfo = managementObject.Properties["ProcessorId"].Value.ToString();
                    }
                }

            }
            catch (Exception ex)
            {
                throw new Exception("Não encontrou a CPU: " + ex.Message);
            }

            return cpuInfo;
        }

        public static string GetNomeComputador()
        {
            string nomeComputador = "";

            try
            {
                // Any exception from reading the machine name is rethrown as a new Exception with
                // the original message appended.
                nomeComputador = System.Environment.MachineName;
            }
            catch (Exception ex)
            {
                throw new Exception("Não encontrou o nome do computador: " + ex.Message);
            }

            return nomeComputador;
        }


    }
}
