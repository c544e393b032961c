using System;
using Parse;

/* A game installed by a user (Parse table "games") */
[ParseClassName("games")]
public class games : ParseObject {
	public string user_id { get { return GetProperty<string>(); } set { SetProperty(value); } }
	public DateTime time_stamp { get { return GetProperty<DateTime>(); } set { SetProperty(value); } }
	public int game_id { get { return GetProperty<int>(); } set { SetProperty(value); } }
	public string os { get { return GetProperty<string>(); } set { SetProperty(value); } }
	public string os_version { get { return GetProperty<string>(); } set { SetProperty(value); } }
}
