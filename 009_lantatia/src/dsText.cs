/*
 * Subclass of srAndDrTextBase that only passes its lantatia to the base constructor.
 */
namespace lantatia
{
	using System.Windows.Forms;
    using JamaicanInterfaces;

    public class dsText: srAndDrTextBase
    {
        protected lantatia myScroll;

        public dsText(lantatia tp) : base(tp){}

    }
}
