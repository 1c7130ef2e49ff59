// Stand-in for Firebase Analytics' Parameter: a named value of an event.
namespace Firebase.Analytics
{
    public class Parameter
    {
        readonly string name;
        readonly object value;

        public Parameter(string name, string value)
        {
            this.name = name;
            this.value = value;
        }

        public Parameter(string name, long value)
        {
            this.name = name;
            this.value = value;
        }

        public override string ToString()
        {
            return name + "=" + value;
        }
    }
}
