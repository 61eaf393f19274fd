/*
 * Declares one empty public concrete class, a type the RegAsm stub can count.
 */
namespace Sample
{
  public class Sample
  {
  }
}
