/*
 * Checks the body-part lookup tables and that records keep their fields through each transport
 * format. FiltrationInfo goes through its JSON Serialize and Deserialize, oInteraction through
 * utils' byte-array conversion, and oMSClaim through XmlSerializer. Each test builds a value,
 * converts it there and back, and compares fields on the result.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using framework_library;
using Xunit;

namespace framework_business.tests
{
    public class RecordTests
    {
        [Fact]
        public void BodyAreasByNumber()
        {
            // Body parts are keyed by number and some numbers, such as 35, are absent. xBody and
            // xBodyMap are expected to give the same name for a shared key.
            Assert.Equal("Right anterior trapezius", xBody.BodyPartCollection[1]);
            Assert.Equal("Right lateral leg", xBody.BodyPartCollection[91]);
            Assert.False(xBody.BodyPartCollection.ContainsKey(35));
            Assert.Equal(xBody.BodyPartCollection[60], xBodyMap.BodyPartCollection[60]);
        }

        [Fact]
        public void FiltrationInfoTravelsAsJson()
        {
            string json = new FiltrationInfo { FilterFieldIds = new[] { 4, 9 }, TargetSurfaceId = 12 }.Serialize();

            FiltrationInfo back = FiltrationInfo.Deserialize(json);

            Assert.Equal(new[] { 4, 9 }, back.FilterFieldIds);
            Assert.Equal(12, back.TargetSurfaceId);
        }

        [Fact]
        public void InteractionCarryingAUserTravelsAsBytes()
        {
            oInteraction interaction = new oInteraction { interType = typeof(oUser), whereClause = "email = 'a@b.co'" };
            interaction.interList.Add(new oUser { recId = 7, email = "a@b.co" });
            interaction.interSet.Tables.Add("result").Columns.Add("recId", typeof(int));
            interaction.interStoredProcParams.Add(new oDynamicParam { paramDisplayName = "SurfaceID", paramObject = 3 });

            // The round trip must keep a System.Type, a list holding another record, a DataSet
            // table's columns and the dynamic parameters, whose ToString gives name=value.
            oInteraction back = (oInteraction)utils.ByteArrayToObject(utils.ObjectToByteArray(interaction));

            Assert.Equal(typeof(oUser), back.interType);
            Assert.Equal("a@b.co", ((oUser)back.interList[0]).email);
            Assert.Equal("recId", back.interSet.Tables[0].Columns[0].ColumnName);
            Assert.Equal("SurfaceID=3", back.interStoredProcParams[0].ToString());
        }

        [Fact]
        public void ClaimTravelsAsXml()
        {
            // XmlSerializer handles only public read-write members and needs a parameterless
            // constructor, so the fields checked here must meet both.
            XmlSerializer serializer = new XmlSerializer(typeof(oMSClaim));
            StringWriter writer = new StringWriter();
            serializer.Serialize(writer, new oMSClaim { claimLogId = 5, patientHeight = 180 });

            oMSClaim back = (oMSClaim)serializer.Deserialize(new StringReader(writer.ToString()));

            Assert.Equal(5, back.claimLogId);
            Assert.Equal(180, back.patientHeight);
        }
    }
}
