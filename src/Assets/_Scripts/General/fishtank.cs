using Parse;

/* Parse table "fishtank", registered by ParseController */
[ParseClassName("fishtank")]
public class fishtank : ParseObject {
}
