// Stand-in for WMI (System.Management) under Mono on Linux; not Microsoft's code. Built into the
// library in place of the framework's assembly when the build is not on Windows, with only the
// members the library calls. Win32_Service holds the service stand-in's running services (Name,
// ProcessId). This machine has no BIOS, disk-serial or similar tables, so every other class holds
// the instances that its caller describes with ManagementClass.DescreveInstancias, with WMI's types.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.ServiceProcess;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementException : SystemException
    {
        public ManagementException(string message) : base(message)
        {
        }
    }

    public class PropertyData
    {
        internal PropertyData(object value)
        {
            Value = value;
        }

        public object Value { get; private set; }
    }

    public class PropertyDataCollection
    {
        private readonly ManagementObject dono;

        internal PropertyDataCollection(ManagementObject objeto)
        {
            dono = objeto;
        }

        public PropertyData this[string propertyName]
        {
            get { return new PropertyData(dono[propertyName]); }
        }
    }

    public class ManagementObject : IDisposable
    {
        private static readonly Regex Caminho = new Regex("^(\\w+)\\.(\\w+)=\"(.*)\"$");
        private readonly string caminho;
        private IDictionary<string, object> propriedades;

        /// <summary>An instance by its path, such as win32_logicaldisk.deviceid="C:"; Get() reads it.</summary>
        public ManagementObject(string path)
        {
            caminho = path;
        }

        internal ManagementObject(IDictionary<string, object> valores)
        {
            propriedades = valores;
        }

        public object this[string propertyName]
        {
            get
            {
                object valor;
                if (propriedades == null || !propriedades.TryGetValue(propertyName, out valor))
                {
                    throw new ManagementException("Not found");
                }
                return valor;
            }
        }

        public PropertyDataCollection Properties
        {
            get { return new PropertyDataCollection(this); }
        }

        public void Get()
        {
            Match m = Caminho.Match(caminho ?? "");
            if (!m.Success)
            {
                throw new ManagementException("Invalid object path");
            }
            // Only paths of the form class.property="value" resolve here, to the first described
            // instance whose property matches with case ignored; WMI also accepts other object
            // paths.
            ManagementObject achado = ManagementClass.Instancias(m.Groups[1].Value, m.Groups[2].Value, m.Groups[3].Value).FirstOrDefault();
            if (achado == null)
            {
                throw new ManagementException("Not found");
            }
            propriedades = achado.propriedades;
        }

        /// <summary>
        /// Does nothing in this stub; the Dispose of System.Management releases the underlying WMI
        /// object.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> objetos;

        internal ManagementObjectCollection(IEnumerable<ManagementObject> lista)
        {
            objetos = lista.ToList();
        }

        public int Count
        {
            get { return objetos.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return objetos.GetEnumerator();
        }
    }

    public class ManagementObjectSearcher
    {
        /// <summary>
        /// Only "select * from Class" with at most one "where Property = value" is understood here.
        /// Other WQL that WMI accepts, such as a column list or AND, throws ManagementException.
        /// </summary>
        private static readonly Regex Consulta = new Regex(
            "^\\s*select\\s+\\*\\s+from\\s+(\\w+)(?:\\s+where\\s+(\\w+)\\s*=\\s*\"?([^\"]*)\"?)?\\s*$", RegexOptions.IgnoreCase);
        private readonly string consulta;

        public ManagementObjectSearcher(string queryString)
        {
            consulta = queryString;
        }

        public ManagementObjectCollection Get()
        {
            Match m = Consulta.Match(consulta);
            if (!m.Success)
            {
                throw new ManagementException("Invalid query");
            }
            string propriedade = m.Groups[2].Success ? m.Groups[2].Value : null;
            return new ManagementObjectCollection(ManagementClass.Instancias(m.Groups[1].Value, propriedade, m.Groups[3].Value));
        }
    }

    public class ManagementClass
    {
        private static readonly Dictionary<string, List<IDictionary<string, object>>> Descritas =
            new Dictionary<string, List<IDictionary<string, object>>>(StringComparer.OrdinalIgnoreCase);
        private readonly string nomeClasse;

        public ManagementClass(string path)
        {
            nomeClasse = path;
        }

        public ManagementObjectCollection GetInstances()
        {
            return new ManagementObjectCollection(Instancias(nomeClasse, null, null));
        }

        /// <summary>Sets the instances of a class (the device's description), in place of earlier ones.</summary>
        public static void DescreveInstancias(string nomeClasse, params IDictionary<string, object>[] instancias)
        {
            lock (Descritas)
            {
                Descritas[nomeClasse] = instancias.ToList();
            }
        }

        /// <summary>The class's instances, only those whose property equals the value (case ignored) when one is named.</summary>
        internal static IEnumerable<ManagementObject> Instancias(string classe, string propriedade, string valor)
        {
            List<IDictionary<string, object>> lista;
            if (classe.Equals("Win32_Service", StringComparison.OrdinalIgnoreCase))
            {
                lista = ServiceController.GetServices()
                    .Select(s => new { Nome = s.ServiceName, Id = s.IdDoProcesso() }).Where(s => s.Id > 0)
                    .Select(s => (IDictionary<string, object>)new Dictionary<string, object>
                    {
                        { "Name", s.Nome },
                        { "ProcessId", (UInt32)s.Id }
                    }).ToList();
            }
            else
            {
                lock (Descritas)
                {
                    lista = Descritas.TryGetValue(classe, out lista) ? lista.ToList() : new List<IDictionary<string, object>>();
                }
            }
            return lista
                .Select(p => new Dictionary<string, object>(p, StringComparer.OrdinalIgnoreCase))
                .Where(p => propriedade == null || (p.ContainsKey(propriedade)
                    && String.Equals(Convert.ToString(p[propriedade], CultureInfo.InvariantCulture), valor, StringComparison.OrdinalIgnoreCase)))
                .Select(p => new ManagementObject(p)).ToList();
        }
    }

    public static class ManagementDateTimeConverter
    {
        /// <summary>A WMI date (yyyymmddHHMMSS.mmmmmmsUUU, UUU the minutes from UTC) in local time.</summary>
        public static DateTime ToDateTime(string dmtfDate)
        {
            // Needs the full 25-character form. WMI's converter also accepts fields written as
            // asterisks, which fail here.
            if (dmtfDate == null || dmtfDate.Length != 25 || (dmtfDate[21] != '+' && dmtfDate[21] != '-'))
            {
                throw new ArgumentOutOfRangeException("dmtfDate");
            }
            DateTime data = DateTime.ParseExact(dmtfDate.Substring(0, 21), "yyyyMMddHHmmss.ffffff", CultureInfo.InvariantCulture);
            int minutos = Int32.Parse(dmtfDate.Substring(22), CultureInfo.InvariantCulture) * (dmtfDate[21] == '-' ? -1 : 1);
            return DateTime.SpecifyKind(data.AddMinutes(-minutos), DateTimeKind.Utc).ToLocalTime();
        }
    }
}
