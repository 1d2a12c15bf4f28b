/*
 * Binds DDImpl to the stub classes, so every service it hands out is a local fake.
 */
namespace RENLAVO
{
    class DDEmptyImpl : DDImpl<DDEmptyIAP, DDEmptyAD, DDEmptyLog, DDEmptyRATE, DDEmptyMoreApps>
    {
        public DDEmptyImpl()
        {
        }
    }
}
