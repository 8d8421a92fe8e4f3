/*
 * Records visited page names in order, and reports which page to go back to and whether going back
 * is possible.
 */
namespace JalvoDor.Models
{
	public class PageHistoryState
	{
		List<string> previousPages;

		public PageHistoryState()
		{
			previousPages = new List<string>();
		}

		public void AddPageToHistory(string pageName)
		{
			previousPages.Add(pageName);
		}

		public string GetGoBackPage()
		{
			// With pages A, B and C recorded, this returns B; with one page it returns that page,
			// and with none it returns null.
			if (previousPages.Count > 1)
				return previousPages.ElementAt(previousPages.Count - 2);
			else
				return previousPages.FirstOrDefault();
		}
		public bool CanGoBack()
		{
			return previousPages.Count >1 ? true : false;
		}
	}
}
