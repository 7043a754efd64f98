/*
 * Declares WrapperFactory, a parameterless delegate that returns a new IJsonWrapper.
 */
namespace LitJson {
	public delegate IJsonWrapper WrapperFactory ();


}
