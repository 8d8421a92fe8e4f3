using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace HelperLibrary.Models
{
	public static class EnumExtensions
	{
		/// <summary>
		/// The value's [Display(Name)] if it has one, else its name.
		/// </summary>
		public static string GetDisplayName(this Enum value)
		{
			return value.GetType().GetField(value.ToString())?.GetCustomAttribute<DisplayAttribute>()?.GetName() ?? value.ToString();
		}
	}
}
