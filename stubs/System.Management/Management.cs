// Stand-in for Windows' WMI service (System.Management), which Mono does not implement. It holds
// only the members that DrawBar calls. Put its build output on MONO_PATH so that Mono loads it in
// place of its own System.Management.
using System.Collections;
using System.Collections.Generic;
using Mono.Unix.Native;

namespace System.Management
{
    /// <summary>
    /// A WMI class by name. Only win32_logicaldisk has instances: this machine's root filesystem,
    /// which Mono maps to the drive C:.
    /// </summary>
    public class ManagementClass
    {
        private readonly string path;

        public ManagementClass(string path)
        {
            this.path = path;
        }

        public ManagementObjectCollection GetInstances()
        {
            List<ManagementBaseObject> instances = new List<ManagementBaseObject>();
            if (string.Equals(path, "win32_logicaldisk", StringComparison.OrdinalIgnoreCase))
            {
                Statvfs root;
                if (Syscall.statvfs("/", out root) != 0)
                {
                    throw new InvalidOperationException("statvfs / failed: " + Stdlib.GetLastError());
                }
                ManagementObject disk = new ManagementObject();
                disk.properties["DeviceID"] = "C:";
                // Windows gives a volume's serial number as 8 hex digits; the filesystem id is the
                // nearest thing Linux has.
                disk.properties["VolumeSerialNumber"] = ((uint)root.f_fsid).ToString("X8");
                instances.Add(disk);
            }
            return new ManagementObjectCollection(instances);
        }
    }

    public class ManagementBaseObject
    {
        internal readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public object this[string propertyName]
        {
            get { return properties[propertyName]; }
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementBaseObject> items;

        internal ManagementObjectCollection(List<ManagementBaseObject> items)
        {
            this.items = items;
        }

        public ManagementObjectEnumerator GetEnumerator()
        {
            return new ManagementObjectEnumerator(items.GetEnumerator());
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// foreach disposes it, so it must be IDisposable.
        /// </summary>
        public class ManagementObjectEnumerator : IEnumerator, IDisposable
        {
            private List<ManagementBaseObject>.Enumerator inner;

            internal ManagementObjectEnumerator(List<ManagementBaseObject>.Enumerator inner)
            {
                this.inner = inner;
            }

            public ManagementBaseObject Current
            {
                get { return inner.Current; }
            }

            object IEnumerator.Current
            {
                get { return inner.Current; }
            }

            public bool MoveNext()
            {
                return inner.MoveNext();
            }

            public void Reset()
            {
                throw new NotSupportedException();
            }

            public void Dispose()
            {
                inner.Dispose();
            }
        }
    }
}
