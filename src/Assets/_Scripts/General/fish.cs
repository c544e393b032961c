using Parse;

/* Parse table "fish", registered by ParseController */
[ParseClassName("fish")]
public class fish : ParseObject {
}
