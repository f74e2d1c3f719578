// Stands in for java.lang.Integer: a boxed int, unwrapped by intValue.
namespace java.lang
{
    public class Integer
    {
        private readonly int _value;

        public Integer(int value)
        {
            _value = value;
        }

        public int intValue()
        {
            return _value;
        }
    }
}
