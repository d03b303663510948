using Ent;

namespace Nagrada3
{
    public static class utils
    {
        /// <summary>
        /// A new context on each call, so every caller reads the database as it stands.
        /// </summary>
        public static Model1 get_context()
        {
            return new Model1();
        }
    }
}
