// Stand-in for the called types of the company library Fenlalio.CommonLibrary, which no package
// registry serves: a logger, the process carriers, the collection and entity base types and the
// session info.
using System;
using System.Collections.Generic;

namespace Fenlalio.CommonLibrary.Helpers
{
    public class LogHelper
    {
        public static LogHelper Instance { get; } = new LogHelper();

        public void Error(Exception ex)
        {
            Console.Error.WriteLine(ex);
        }
    }
}

namespace Fenlalio.CommonLibrary.BusinessTransactions
{
    public class ProcessInfo
    {
    }

    public class ApplicationInfo
    {
    }
}

namespace Fenlalio.CommonLibrary.SOA
{
    public abstract class EntityDataContract
    {
    }
}

namespace Fenlalio.CommonLibrary.Collections
{
    public class CustomList<T> : List<T>
    {
    }

    public class StringListDataRecord : CustomList<string>
    {
    }

    public class EntityIdListDataRecord : CustomList<long>
    {
    }

    public class CodeVersionNormDataRecord
    {
    }
}

namespace Fenlalio.CommonLibrary.Entities
{
    public interface IBaseEntity
    {
    }

    public class BaseEntity4Search : IBaseEntity
    {
    }
}

namespace Fenlalio.CommonLibrary.Common
{
    public class SessionInfo
    {
        public string ResponsibleUser { get; set; }

        public string LoggedCompanyCode { get; set; }
    }
}
