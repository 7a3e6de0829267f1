/// <summary>
/// The first character's second skill, also the default skill of a runner without a usable active
/// skill: a targeting skill of the RMSkill_KS_A kind (its caller sets the recognition distance
/// through RMSkill_KS_A).
/// </summary>
public class RMSkill_JS_B : RMSkill_KS_A
{
}
