// Stand-in for the data server's base library, which is not in the repo.
using System;

namespace GenTool_CsDataServerBase.Events
{
    ///<summary>Property change; the handler gets the old value and reads the new one from the sender</summary>
    public delegate void PropertyChanged(object sender, object oldValue);
    ///<summary>String property change</summary>
    public delegate void StringPropertyChanged(object sender, string oldValue);
    ///<summary>Bool property change</summary>
    public delegate void BoolPropertyChanged(object sender, bool oldValue);
    ///<summary>List change; the handler reads the list from the sender</summary>
    public delegate void ListPropertyChanged(object sender);

    ///<summary>Raises property change events</summary>
    public static class Events
    {
        public static void OnPropertyChanged(PropertyChanged handler, object sender, object oldValue)
        {
            if (handler != null)
            {
                handler(sender, oldValue);
            }
        }

        public static void OnStringPropertyChanged(StringPropertyChanged handler, object sender, string oldValue)
        {
            if (handler != null)
            {
                handler(sender, oldValue);
            }
        }

        public static void OnBoolPropertyChanged(BoolPropertyChanged handler, object sender, bool oldValue)
        {
            if (handler != null)
            {
                handler(sender, oldValue);
            }
        }
    }
}
