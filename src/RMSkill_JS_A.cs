/// <summary>
/// The first character's own skill (its original costume's slot): a timed skill with no effect of
/// its own beyond the base's use.
/// </summary>
public class RMSkill_JS_A : RMSkill
{
}
