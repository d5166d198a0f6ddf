/*
 * Declares a Selector subclass for the ISS tour that adds nothing.
 */
namespace IssTour
{
	public class IssTourSelector : Selector
	{
	}
}
