using System;
using System.Net;
using System.Runtime.InteropServices;

namespace CalneRio.NUCLEO
{
    /// <summary>
    /// Reports network state, local addresses and a time in the São Paulo time zone.
    /// </summary>
    public class TEInternet
    {
       [DllImport("wininet.dll", EntryPoint = "InternetGetConnectedState")]
        private static extern bool InternetGetConnectedState(out int Description, int ReservedValue);

        /** @brief Determina se há algum recurso de Internet disponível no sistema.
       *  @params void
       *  @return Boolean
       * */
        public static bool EstaConectado()
        {
            int Description;
            // The connection flags written to Description are discarded; only the boolean result
            // is used.
            return InternetGetConnectedState(out Description, 0);
        }


        public static bool EstaConectado2()
        {
            bool isConnectedToInternet = false;
            if (System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable())
            {
                // The first interface that is up (not loopback, not tunnel) decides: the answer is
                // then true, whatever the interfaces after it say.
                foreach (var ni in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (ni.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up && ni.NetworkInterfaceType != System.Net.NetworkInformation.NetworkInterfaceType.Tunnel && ni.NetworkInterfaceType != System.Net.NetworkInformation.NetworkInterfaceType.Loopback)
                    {
                        isConnectedToInternet = true;
                        break;
                    }
                }
            }
            return isConnectedToInternet;
        }

        /** @brief Obtém o ip local da máquina
       *  @params void
       *  @return String
       * */
        public static string ObtemIp()
        {
            IPAddress[] ipAddresses = Dns.GetHostAddresses(Dns.GetHostName());

            // The first address is returned.
            return ipAddresses[0].ToString();


        }

        /** @brief Obtém o Mac Adress da Interface de Rede mais rápida.
       *  @params void
       *  @return String
       * */
        public static string ObtemMacAdress()
        {

            string macAddress = string.Empty;
            long maiorVelocidade = -1;
            foreach (System.Net.NetworkInformation.NetworkInterface adapter in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
            {
                string enderecoFisico = adapter.GetPhysicalAddress().ToString();
                // Skips adapters without an address of at least 12 hex digits (6 bytes). On equal
                // speeds the first adapter found wins, and an empty string is returned when no
                // adapter passes the check.
                if (adapter.Speed > maiorVelocidade && !string.IsNullOrEmpty(enderecoFisico) && enderecoFisico.Length >= 12)
                {
                    maiorVelocidade = adapter.Speed;
                    macAddress = enderecoFisico;
                }
            }
            return macAddress;

        }
    

        /** @brief Obtém a data pela INTERNET.
       *  @params void
       *  @return DateTime
       * */
        public static DateTime ObterDataDaInternet()
        {
            try
            {
                string WindowsTimeZoneID = "E. South America Standard Time";

                TimeZoneInfo SaoPauloTimeZone = TimeZoneInfo.Utc;

                // When both checks fail the time zone stays UTC, so offline the result is the UTC
                // time unchanged, not a time fetched from the network.
                if (TEInternet.EstaConectado() || TEInternet.EstaConectado2())
                {
                    SaoPauloTimeZone = TimeZoneInfo.FindSystemTimeZoneById(WindowsTimeZoneID);
                }
               

                return TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, SaoPauloTimeZone);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }

        }
    }
}
