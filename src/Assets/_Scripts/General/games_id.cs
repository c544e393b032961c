using Parse;

/* A game of the studio: its store links, bundles and update (Parse table "games_id") */
[ParseClassName("games_id")]
public class games_id : ParseObject {
	public int game_id { get { return GetProperty<int>(); } set { SetProperty(value); } }
	public string url_scheme { get { return GetProperty<string>(); } set { SetProperty(value); } }
	public string AppIDiOS { get { return GetProperty<string>(); } set { SetProperty(value); } }
	public string AppIDAndroid { get { return GetProperty<string>(); } set { SetProperty(value); } }
	public string ios_url { get { return GetProperty<string>(); } set { SetProperty(value); } }
	public string android_url { get { return GetProperty<string>(); } set { SetProperty(value); } }
	public string AppIDAmazon { get { return GetProperty<string>(); } set { SetProperty(value); } }
	public string amazon_url { get { return GetProperty<string>(); } set { SetProperty(value); } }
	public string AppIDAmazon_paid { get { return GetProperty<string>(); } set { SetProperty(value); } }
	public string amazon_url_paid { get { return GetProperty<string>(); } set { SetProperty(value); } }
	public string game_bundle { get { return GetProperty<string>(); } set { SetProperty(value); } }
	public string amazon_bundle { get { return GetProperty<string>(); } set { SetProperty(value); } }
	public string amazon_bundle_paid { get { return GetProperty<string>(); } set { SetProperty(value); } }

	//Update of the game, by platform (see General)
	public float versionAndroid { get { return GetProperty<float>(); } set { SetProperty(value); } }
	public float versionAmazon { get { return GetProperty<float>(); } set { SetProperty(value); } }
	public int updateTypeAndroid { get { return GetProperty<int>(); } set { SetProperty(value); } }
	public int updateTypeAmazon { get { return GetProperty<int>(); } set { SetProperty(value); } }
	public string update_message { get { return GetProperty<string>(); } set { SetProperty(value); } }
	public string update_image { get { return GetProperty<string>(); } set { SetProperty(value); } }
	public string yes_button { get { return GetProperty<string>(); } set { SetProperty(value); } }
	public string no_button { get { return GetProperty<string>(); } set { SetProperty(value); } }
}
