using System.Net.Mail;
using C2Common;

namespace Settings.Security
{
}
