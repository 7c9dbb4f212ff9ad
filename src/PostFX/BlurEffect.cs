/*
 * A blur post effect that adds nothing to the base Effect.
 */
namespace PostFX
{
public class BlurEffect : Effect
{
}
}
