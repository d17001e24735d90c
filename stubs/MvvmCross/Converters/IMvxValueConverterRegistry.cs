// Stand-in for MvvmCross.Converters.IMvxValueConverterRegistry of MvvmCross 9.0 (with the lookup
// by name that bindings use).
using System.Collections.Generic;

namespace MvvmCross.Converters
{
    public interface IMvxValueConverterRegistry
    {
        void AddOrOverwrite(string name, IMvxValueConverter converter);
        IMvxValueConverter Find(string name);
    }

    public class MvxValueConverterRegistry : IMvxValueConverterRegistry
    {
        private readonly Dictionary<string, IMvxValueConverter> mConverters = new Dictionary<string, IMvxValueConverter>();

        public void AddOrOverwrite(string name, IMvxValueConverter converter) => mConverters[name] = converter;

        public IMvxValueConverter Find(string name)
            => name != null && mConverters.TryGetValue(name, out var converter) ? converter : null;
    }
}
