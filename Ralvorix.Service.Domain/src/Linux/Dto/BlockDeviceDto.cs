/*
 * Root object of a JSON document whose "blockdevices" array is read into BlockDevices. The list
 * has no initializer, so it stays null if the key is absent.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ralvorix.Service.Domain.Linux.Dto
{
    public class BlockDeviceDto
    {
        public BlockDeviceDto()
        {
        }

        [JsonProperty("blockdevices")]
        public List<BlockDevice> BlockDevices
        {
            get { return blockDevices; }
            set { blockDevices = value; }
        }

        private List<BlockDevice> blockDevices;
    }
}
