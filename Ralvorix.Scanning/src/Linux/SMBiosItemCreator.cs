/*
 * Declares a parameterless factory delegate that returns one SMBiosItem each time it is invoked.
 */
using Ralvorix.Scanning.Linux.Model;

namespace Ralvorix.Scanning.Linux
{
    public delegate SMBiosItem SMBiosItemCreator();
}
