// Stands in for QuickBooks' QBFC13 interop (a host program): the base, value and reference types.
using System;

namespace Interop.QBFC13
{
    public interface IQBBase
    {
    }

    /// <summary>
    /// The QBFC13 value types also offer IsSet and more; these declare only SetValue and GetValue.
    /// </summary>
    public interface IQBStringType
    {
        void SetValue(string val);
        string GetValue();
    }

    public interface IQBIDType
    {
        void SetValue(string val);
        string GetValue();
    }

    public interface IQBDateType
    {
        void SetValue(DateTime val);
        DateTime GetValue();
    }

    public interface IQBAmountType
    {
        void SetValue(double val);
        double GetValue();
    }

    public interface IQBQuanType
    {
        void SetValue(double val);
        double GetValue();
    }

    public interface IQBFloatType
    {
        void SetValue(double val);
        double GetValue();
    }

    public interface IQBBoolType
    {
        void SetValue(bool val);
        bool GetValue();
    }

    public interface IQBBaseRef
    {
        IQBIDType ListID { get; }
        IQBStringType FullName { get; }
    }
}
