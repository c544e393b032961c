using Parse;

/* A game promoted in the other games: its icon, banner and where it is shown (Parse table "cross_marketing") */
[ParseClassName("cross_marketing")]
public class cross_marketing : ParseObject {
	public int game_id { get { return GetProperty<int>(); } set { SetProperty(value); } }
	public games_id games_id { get { return GetProperty<games_id>(); } set { SetProperty(value); } }
	public string image_android { get { return GetProperty<string>(); } set { SetProperty(value); } }
	public string url_android { get { return GetProperty<string>(); } set { SetProperty(value); } }

	//Queried by platform (see General): 1 to show it, and its banner priority
	public int showAndroid { get { return GetProperty<int>(); } set { SetProperty(value); } }
	public int showAmazon { get { return GetProperty<int>(); } set { SetProperty(value); } }
	public int priorityAndroid { get { return GetProperty<int>(); } set { SetProperty(value); } }
	public int priorityAmazon { get { return GetProperty<int>(); } set { SetProperty(value); } }
}
