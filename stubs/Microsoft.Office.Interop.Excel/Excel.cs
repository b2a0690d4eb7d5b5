// Stand-in for the Excel interop assembly (Microsoft.Office.Interop.Excel; Excel is a host program, not served by any registry): starting Excel fails as it does where Excel is not installed.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        private const int ClassNotRegistered = unchecked((int)0x80040154);

        public Application()
        {
            throw new COMException("Microsoft Excel is not available on this computer.", ClassNotRegistered);
        }

        public Workbooks Workbooks { get; }
        public object ActiveSheet { get; }

        public void Quit()
        {
        }
    }

    public interface Workbooks
    {
        void Add(object template = null);
    }

    public interface Range
    {
        void Activate();
        void Select();
        void AutoFilter(object field, object criteria1, XlAutoFilterOperator @operator, object criteria2, object visibleDropDown);
    }

    public enum XlAutoFilterOperator
    {
        xlAnd = 1
    }

    public enum XlFileFormat
    {
        xlExcel8 = 56
    }

    public enum XlRangeAutoFormat
    {
        xlRangeAutoFormatClassic1 = 1
    }
}
