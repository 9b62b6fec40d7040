/*
 * Holds descriptive text about a phone as eight independent string properties, with no validation
 * or defaults, so any of them may be null.
 */
namespace Wp7EasyBackup.WindowsPhoneSupport
{
    public class DeviceInformation
    {
        public string SerialNumber { get; set; }
        
        public string Name { get; set; }
        
        public string KitlName { get; set; }
        
        public string Manufacturer { get; set; }
        
        public string ModelId { get; set; }
        
        public string Model { get; set; }
        
        public string MobileOperator { get; set; }

        public string Version { get; set; }
    }
}
