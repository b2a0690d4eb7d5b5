using System;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    /// <summary>
    /// A checkable enum member for filter lists. The check callbacks are static, so the last
    /// screen that sets them receives the changes of every item of that enum.
    /// </summary>
    public class EnumExtendedClass<T> : ViewModel where T : struct
    {
        private bool _isChecked;

        public EnumExtendedClass(T itemType)
        {
            ItemType = itemType;
        }

        public static Action OnItemChecked { get; set; }
        public static Action<EnumExtendedClass<T>> ItemChecked { get; set; }

        public T ItemType { get; private set; }

        public int Value
        {
            get { return Convert.ToInt32(ItemType); }
        }

        public string Display
        {
            get { return ItemType.ToString(); }
        }

        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                _isChecked = value;
                NotifyChanged("IsChecked");
                if (OnItemChecked != null) OnItemChecked();
                if (ItemChecked != null) ItemChecked(this);
            }
        }

        public override string ToString()
        {
            return ItemType.ToString();
        }
    }
}
