/*
 * Holds the section list, which is empty per instance until initialization appends one.
 */
using JalvoDor.Models;

namespace JalvoDor.Pages.Policies.Jsbcomponents
{
    public partial class Logsplitter
    {
        public List<JSBSectionModel> JSBList = new();
    }
}
