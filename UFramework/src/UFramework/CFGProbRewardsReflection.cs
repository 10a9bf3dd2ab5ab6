/*
 * Builds and caches the protobuf file descriptor for the chance-based reward table. The static
 * constructor parses embedded descriptor bytes once and registers three types: CFG_ProbRewards
 * with properties ID and Rewards, its nested ProbRewardConfig with Type, Count, TpId and Prob, and
 * the CFG_ProbRewards_ARRAY container with Items.
 */
using pbr = global::Google.Protobuf.Reflection;

namespace UFramework {

	/// <summary>Holder for reflection information generated from CFG_ProbRewards.proto</summary>
	public static class CFGProbRewardsReflection {

		#region Descriptor
		/// <summary>File descriptor for CFG_ProbRewards.proto</summary>
		public static pbr::FileDescriptor Descriptor {
			get { return descriptor; }
		}
		private static pbr::FileDescriptor descriptor;

		/// <summary>
		/// Runs once, before Descriptor is first read, so every caller shares the same descriptor
		/// instance.
		/// </summary>
		static CFGProbRewardsReflection() {
			byte[] descriptorData = global::System.Convert.FromBase64String(
				string.Concat(
					"ChVDRkdfUHJvYlJld2FyZHMucHJvdG8SCnVGcmFtZXdvcmsiqQEKD0NGR19Q",
					"cm9iUmV3YXJkcxIKCgJJRBgBIAEoBRI9CgdSZXdhcmRzGAIgAygLMiwudUZy",
					"YW1ld29yay5DRkdfUHJvYlJld2FyZHMuUHJvYlJld2FyZENvbmZpZxpLChBQ",
					"cm9iUmV3YXJkQ29uZmlnEgwKBFR5cGUYASABKAUSDQoFQ291bnQYAiABKAUS",
					"DAoEVHBJZBgDIAEoBRIMCgRQcm9iGAQgASgCIkMKFUNGR19Qcm9iUmV3YXJk",
					"c19BUlJBWRIqCgVpdGVtcxgBIAMoCzIbLnVGcmFtZXdvcmsuQ0ZHX1Byb2JS",
					"ZXdhcmRzYgZwcm90bzM="));
			// The nested type info under CFG_ProbRewards is how the runtime links ProbRewardConfig
			// as a message declared inside it. The empty array means no other file descriptors are
			// needed as dependencies.
			descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
				new pbr::FileDescriptor[] { },
				new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
					new pbr::GeneratedClrTypeInfo(typeof(global::UFramework.CFG_ProbRewards), global::UFramework.CFG_ProbRewards.Parser, new[]{ "ID", "Rewards" }, null, null, new pbr::GeneratedClrTypeInfo[] { new pbr::GeneratedClrTypeInfo(typeof(global::UFramework.CFG_ProbRewards.Types.ProbRewardConfig), global::UFramework.CFG_ProbRewards.Types.ProbRewardConfig.Parser, new[]{ "Type", "Count", "TpId", "Prob" }, null, null, null)}),
					new pbr::GeneratedClrTypeInfo(typeof(global::UFramework.CFG_ProbRewards_ARRAY), global::UFramework.CFG_ProbRewards_ARRAY.Parser, new[]{ "Items" }, null, null, null)
				}));
		}
		#endregion

	}
}
