/*
 * Collects device details by running the tool with /list synchronously in the constructor, then
 * copying known "Key: value" lines into a DeviceInformation. If the tool fails, Execute returns an
 * empty string and the freshly created DeviceInformation stays unfilled.
 */
using Wp7EasyBackup.Helpers;

namespace Wp7EasyBackup.WindowsPhoneSupport
{
    public class DeviceListning : ToolWrapper
    {
        public DeviceInformation DeviceInformation { get; set; }

        public DeviceListning()
        {
            Logger.Log("Gathering device informations...");

            DeviceInformation = new DeviceInformation();

            string output = Execute("/list");

            ProcessOutput(output);
        }

        private void ProcessOutput(string output)
        {
            if(string.IsNullOrEmpty(output))
                return;

            // Splitting on \n leaves any \r at the end of each line; the Trim below removes it
            // along with leading spaces.
            string[] lines = output.Split(new[] {"\n"}, System.StringSplitOptions.RemoveEmptyEntries);

            foreach (string line in lines)
            {
                string formattedLine = line.Trim();
                
                // Extract with an empty end marker returns everything after the marker. So "Model:
                // X1" gives " X1", which Trim turns into "X1", and "Model:" with nothing after it
                // gives an empty string. A later duplicate key overwrites an earlier one.
                if(formattedLine.ToLower().StartsWith("sn:"))
                    DeviceInformation.SerialNumber = formattedLine.Extract("SN:", string.Empty).Trim();

                if (formattedLine.ToLower().StartsWith("name:"))
                    DeviceInformation.Name = formattedLine.Extract("Name:", string.Empty).Trim();

                if (formattedLine.ToLower().StartsWith("kitlname:"))
                    DeviceInformation.KitlName = formattedLine.Extract("KITLName:", string.Empty).Trim();

                if (formattedLine.ToLower().StartsWith("manufacturer:"))
                    DeviceInformation.Manufacturer = formattedLine.Extract("Manufacturer:", string.Empty).Trim();

                if (formattedLine.ToLower().StartsWith("modelid:"))
                    DeviceInformation.ModelId = formattedLine.Extract("ModelId:", string.Empty).Trim();

                // "modelid:" does not start with "model:", so a ModelId line never also sets
                // Model.
                if (formattedLine.ToLower().StartsWith("model:"))
                    DeviceInformation.Model = formattedLine.Extract("Model:", string.Empty).Trim();

                if (formattedLine.ToLower().StartsWith("mobileoperator:"))
                    DeviceInformation.MobileOperator = formattedLine.Extract("MobileOperator:", string.Empty).Trim();

                if (formattedLine.ToLower().StartsWith("version:"))
                    DeviceInformation.Version = formattedLine.Extract("Version:", string.Empty).Trim();
            }
        }
    }
}
