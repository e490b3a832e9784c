/// <summary>
/// Declares a long run of sealed classes numbered in sequence, each with one static field typed as
/// the class itself and no other members. No field has an initializer, so each holds null until
/// assigned. No constructor is declared, so the compiler supplies a parameterless one and instances
/// can be created with new. The fields are not readonly, so any code that can reach them can
/// replace the stored instance at any time, and readers get whatever was last written.
/// </summary>
internal sealed class Holder028
{
    /// <summary>
    /// Public on an internal class: the effective reach is still the assembly, the same as the
    /// internal fields that follow.
    /// </summary>
    public static Holder028 Instance;
}

internal sealed class Holder029
{
    /// <summary>
    /// Internal static field; within the assembly it is as reachable as the public fields around
    /// it.
    /// </summary>
    internal static Holder029 Instance;
}

internal sealed class Holder030
{
    public static Holder030 Instance;
}

internal sealed class Holder031
{
    internal static Holder031 Instance;
}

internal sealed class Holder032
{
    internal static Holder032 Instance;
}

internal sealed class Holder033
{
    internal static Holder033 Instance;
}

internal sealed class Holder034
{
    internal static Holder034 Instance;
}

internal sealed class Holder035
{
    internal static Holder035 Instance;
}

internal sealed class Holder036
{
    internal static Holder036 Instance;
}

internal sealed class Holder037
{
    public static Holder037 Instance;
}

internal sealed class Holder038
{
    internal static Holder038 Instance;
}

internal sealed class Holder039
{
    public static Holder039 Instance;
}

internal sealed class Holder040
{
    public static Holder040 Instance;
}

internal sealed class Holder041
{
    internal static Holder041 Instance;
}

internal sealed class Holder042
{
    public static Holder042 Instance;
}

internal sealed class Holder043
{
    public static Holder043 Instance;
}

internal sealed class Holder044
{
    internal static Holder044 Instance;
}

internal sealed class Holder045
{
    internal static Holder045 Instance;
}

internal sealed class Holder046
{
    public static Holder046 Instance;
}

internal sealed class Holder047
{
    public static Holder047 Instance;
}

internal sealed class Holder048
{
    internal static Holder048 Instance;
}

internal sealed class Holder049
{
    internal static Holder049 Instance;
}

internal sealed class Holder050
{
    public static Holder050 Instance;
}

internal sealed class Holder051
{
    public static Holder051 Instance;
}

internal sealed class Holder052
{
    public static Holder052 Instance;
}

internal sealed class Holder053
{
    internal static Holder053 Instance;
}

internal sealed class Holder054
{
    public static Holder054 Instance;
}

internal sealed class Holder055
{
    public static Holder055 Instance;
}

internal sealed class Holder056
{
    public static Holder056 Instance;
}

internal sealed class Holder057
{
    public static Holder057 Instance;
}

internal sealed class Holder058
{
    internal static Holder058 Instance;
}

internal sealed class Holder059
{
    internal static Holder059 Instance;
}

internal sealed class Holder060
{
    internal static Holder060 Instance;
}

internal sealed class Holder061
{
    internal static Holder061 Instance;
}

internal sealed class Holder062
{
    internal static Holder062 Instance;
}

internal sealed class Holder063
{
    internal static Holder063 Instance;
}

internal sealed class Holder064
{
    internal static Holder064 Instance;
}

internal sealed class Holder065
{
    internal static Holder065 Instance;
}

internal sealed class Holder066
{
    internal static Holder066 Instance;
}

internal sealed class Holder067
{
    internal static Holder067 Instance;
}

internal sealed class Holder068
{
    internal static Holder068 Instance;
}

internal sealed class Holder069
{
    internal static Holder069 Instance;
}

internal sealed class Holder070
{
    public static Holder070 Instance;
}

internal sealed class Holder071
{
    internal static Holder071 Instance;
}

internal sealed class Holder072
{
    internal static Holder072 Instance;
}

internal sealed class Holder073
{
    public static Holder073 Instance;
}

internal sealed class Holder074
{
    public static Holder074 Instance;
}

internal sealed class Holder075
{
    public static Holder075 Instance;
}

internal sealed class Holder076
{
    public static Holder076 Instance;
}

internal sealed class Holder077
{
    public static Holder077 Instance;
}

internal sealed class Holder078
{
    public static Holder078 Instance;
}

internal sealed class Holder079
{
    public static Holder079 Instance;
}

internal sealed class Holder080
{
    public static Holder080 Instance;
}

internal sealed class Holder081
{
    public static Holder081 Instance;
}

internal sealed class Holder082
{
    public static Holder082 Instance;
}

internal sealed class Holder083
{
    public static Holder083 Instance;
}

internal sealed class Holder084
{
    public static Holder084 Instance;
}

internal sealed class Holder085
{
    public static Holder085 Instance;
}

internal sealed class Holder086
{
    public static Holder086 Instance;
}

internal sealed class Holder087
{
    public static Holder087 Instance;
}

internal sealed class Holder088
{
    public static Holder088 Instance;
}

internal sealed class Holder089
{
    public static Holder089 Instance;
}

internal sealed class Holder090
{
    public static Holder090 Instance;
}

internal sealed class Holder091
{
    internal static Holder091 Instance;
}

internal sealed class Holder092
{
    public static Holder092 Instance;
}

internal sealed class Holder093
{
    internal static Holder093 Instance;
}

internal sealed class Holder094
{
    public static Holder094 Instance;
}

internal sealed class Holder095
{
    internal static Holder095 Instance;
}

internal sealed class Holder096
{
    public static Holder096 Instance;
}

internal sealed class Holder097
{
    public static Holder097 Instance;
}

internal sealed class Holder098
{
    public static Holder098 Instance;
}

internal sealed class Holder099
{
    public static Holder099 Instance;
}

internal sealed class Holder100
{
    public static Holder100 Instance;
}

internal sealed class Holder101
{
    internal static Holder101 Instance;
}

internal sealed class Holder102
{
    public static Holder102 Instance;
}

internal sealed class Holder103
{
    internal static Holder103 Instance;
}

internal sealed class Holder104
{
    public static Holder104 Instance;
}

internal sealed class Holder105
{
    internal static Holder105 Instance;
}

internal sealed class Holder106
{
    public static Holder106 Instance;
}

internal sealed class Holder107
{
    internal static Holder107 Instance;
}

internal sealed class Holder108
{
    public static Holder108 Instance;
}

internal sealed class Holder109
{
    public static Holder109 Instance;
}

internal sealed class Holder110
{
    public static Holder110 Instance;
}

internal sealed class Holder111
{
    public static Holder111 Instance;
}

internal sealed class Holder112
{
    public static Holder112 Instance;
}

internal sealed class Holder113
{
    public static Holder113 Instance;
}

internal sealed class Holder114
{
    public static Holder114 Instance;
}

internal sealed class Holder115
{
    public static Holder115 Instance;
}

internal sealed class Holder116
{
    public static Holder116 Instance;
}

internal sealed class Holder117
{
    public static Holder117 Instance;
}

internal sealed class Holder118
{
    public static Holder118 Instance;
}

internal sealed class Holder119
{
    public static Holder119 Instance;
}

internal sealed class Holder120
{
    public static Holder120 Instance;
}

internal sealed class Holder121
{
    public static Holder121 Instance;
}

internal sealed class Holder122
{
    public static Holder122 Instance;
}

internal sealed class Holder123
{
    public static Holder123 Instance;
}

internal sealed class Holder124
{
    public static Holder124 Instance;
}

internal sealed class Holder125
{
    public static Holder125 Instance;
}

internal sealed class Holder126
{
    public static Holder126 Instance;
}

internal sealed class Holder127
{
    public static Holder127 Instance;
}

internal sealed class Holder128
{
    public static Holder128 Instance;
}

internal sealed class Holder129
{
    public static Holder129 Instance;
}

internal sealed class Holder130
{
    public static Holder130 Instance;
}

internal sealed class Holder131
{
    internal static Holder131 Instance;
}

internal sealed class Holder132
{
    public static Holder132 Instance;
}

internal sealed class Holder133
{
    public static Holder133 Instance;
}

internal sealed class Holder134
{
    public static Holder134 Instance;
}

internal sealed class Holder135
{
    public static Holder135 Instance;
}

internal sealed class Holder136
{
    public static Holder136 Instance;
}

internal sealed class Holder137
{
    public static Holder137 Instance;
}

internal sealed class Holder138
{
    public static Holder138 Instance;
}

internal sealed class Holder139
{
    public static Holder139 Instance;
}

internal sealed class Holder140
{
    public static Holder140 Instance;
}

internal sealed class Holder141
{
    internal static Holder141 Instance;
}

internal sealed class Holder142
{
    public static Holder142 Instance;
}

internal sealed class Holder143
{
    internal static Holder143 Instance;
}

internal sealed class Holder144
{
    public static Holder144 Instance;
}

internal sealed class Holder145
{
    public static Holder145 Instance;
}

internal sealed class Holder146
{
    public static Holder146 Instance;
}

internal sealed class Holder147
{
    public static Holder147 Instance;
}

internal sealed class Holder148
{
    public static Holder148 Instance;
}

internal sealed class Holder149
{
    internal static Holder149 Instance;
}

internal sealed class Holder150
{
    public static Holder150 Instance;
}

internal sealed class Holder151
{
    public static Holder151 Instance;
}

internal sealed class Holder152
{
    public static Holder152 Instance;
}

internal sealed class Holder153
{
    public static Holder153 Instance;
}

internal sealed class Holder154
{
    internal static Holder154 Instance;
}

internal sealed class Holder155
{
    internal static Holder155 Instance;
}

internal sealed class Holder156
{
    internal static Holder156 Instance;
}

internal sealed class Holder157
{
    internal static Holder157 Instance;
}

internal sealed class Holder158
{
    internal static Holder158 Instance;
}

internal sealed class Holder159
{
    public static Holder159 Instance;
}

internal sealed class Holder160
{
    internal static Holder160 Instance;
}

internal sealed class Holder161
{
    public static Holder161 Instance;
}

internal sealed class Holder162
{
    internal static Holder162 Instance;
}

internal sealed class Holder163
{
    public static Holder163 Instance;
}

internal sealed class Holder164
{
    internal static Holder164 Instance;
}

internal sealed class Holder165
{
    public static Holder165 Instance;
}

internal sealed class Holder166
{
    internal static Holder166 Instance;
}

internal sealed class Holder167
{
    public static Holder167 Instance;
}

internal sealed class Holder168
{
    internal static Holder168 Instance;
}

internal sealed class Holder169
{
    public static Holder169 Instance;
}

internal sealed class Holder170
{
    public static Holder170 Instance;
}

internal sealed class Holder171
{
    public static Holder171 Instance;
}

internal sealed class Holder172
{
    public static Holder172 Instance;
}

internal sealed class Holder173
{
    public static Holder173 Instance;
}

internal sealed class Holder174
{
    public static Holder174 Instance;
}

internal sealed class Holder175
{
    internal static Holder175 Instance;
}

internal sealed class Holder176
{
    internal static Holder176 Instance;
}

internal sealed class Holder177
{
    internal static Holder177 Instance;
}

internal sealed class Holder178
{
    public static Holder178 Instance;
}

internal sealed class Holder179
{
    internal static Holder179 Instance;
}

internal sealed class Holder180
{
    internal static Holder180 Instance;
}

internal sealed class Holder181
{
    public static Holder181 Instance;
}

internal sealed class Holder182
{
    public static Holder182 Instance;
}

internal sealed class Holder183
{
    public static Holder183 Instance;
}

internal sealed class Holder184
{
    public static Holder184 Instance;
}

internal sealed class Holder185
{
    internal static Holder185 Instance;
}

internal sealed class Holder186
{
    public static Holder186 Instance;
}

internal sealed class Holder187
{
    public static Holder187 Instance;
}

internal sealed class Holder188
{
    internal static Holder188 Instance;
}

internal sealed class Holder189
{
    internal static Holder189 Instance;
}

internal sealed class Holder190
{
    internal static Holder190 Instance;
}

internal sealed class Holder191
{
    internal static Holder191 Instance;
}

internal sealed class Holder192
{
    internal static Holder192 Instance;
}

internal sealed class Holder193
{
    internal static Holder193 Instance;
}

internal sealed class Holder194
{
    internal static Holder194 Instance;
}

internal sealed class Holder195
{
    public static Holder195 Instance;
}

internal sealed class Holder196
{
    internal static Holder196 Instance;
}

internal sealed class Holder197
{
    internal static Holder197 Instance;
}

internal sealed class Holder198
{
    public static Holder198 Instance;
}

internal sealed class Holder199
{
    internal static Holder199 Instance;
}

internal sealed class Holder200
{
    internal static Holder200 Instance;
}

internal sealed class Holder201
{
    internal static Holder201 Instance;
}

internal sealed class Holder202
{
    internal static Holder202 Instance;
}

internal sealed class Holder203
{
    internal static Holder203 Instance;
}

internal sealed class Holder204
{
    internal static Holder204 Instance;
}

internal sealed class Holder205
{
    internal static Holder205 Instance;
}

internal sealed class Holder206
{
    internal static Holder206 Instance;
}

internal sealed class Holder207
{
    internal static Holder207 Instance;
}

internal sealed class Holder208
{
    public static Holder208 Instance;
}

internal sealed class Holder209
{
    internal static Holder209 Instance;
}

internal sealed class Holder210
{
    internal static Holder210 Instance;
}

internal sealed class Holder211
{
    internal static Holder211 Instance;
}

internal sealed class Holder212
{
    public static Holder212 Instance;
}

internal sealed class Holder213
{
    public static Holder213 Instance;
}

internal sealed class Holder214
{
    public static Holder214 Instance;
}

internal sealed class Holder215
{
    public static Holder215 Instance;
}

internal sealed class Holder216
{
    internal static Holder216 Instance;
}

internal sealed class Holder217
{
    internal static Holder217 Instance;
}

internal sealed class Holder218
{
    internal static Holder218 Instance;
}

internal sealed class Holder219
{
    internal static Holder219 Instance;
}

internal sealed class Holder220
{
    internal static Holder220 Instance;
}

internal sealed class Holder221
{
    internal static Holder221 Instance;
}

internal sealed class Holder222
{
    internal static Holder222 Instance;
}

internal sealed class Holder223
{
    internal static Holder223 Instance;
}

internal sealed class Holder224
{
    internal static Holder224 Instance;
}

internal sealed class Holder225
{
    internal static Holder225 Instance;
}

internal sealed class Holder226
{
    internal static Holder226 Instance;
}

internal sealed class Holder227
{
    internal static Holder227 Instance;
}

internal sealed class Holder228
{
    internal static Holder228 Instance;
}

internal sealed class Holder229
{
    internal static Holder229 Instance;
}

internal sealed class Holder230
{
    public static Holder230 Instance;
}

internal sealed class Holder231
{
    internal static Holder231 Instance;
}

internal sealed class Holder232
{
    public static Holder232 Instance;
}

internal sealed class Holder233
{
    internal static Holder233 Instance;
}

internal sealed class Holder234
{
    internal static Holder234 Instance;
}

internal sealed class Holder235
{
    internal static Holder235 Instance;
}

internal sealed class Holder236
{
    internal static Holder236 Instance;
}

internal sealed class Holder237
{
    public static Holder237 Instance;
}

internal sealed class Holder238
{
    internal static Holder238 Instance;
}

internal sealed class Holder239
{
    public static Holder239 Instance;
}

internal sealed class Holder240
{
    internal static Holder240 Instance;
}

internal sealed class Holder241
{
    public static Holder241 Instance;
}

internal sealed class Holder242
{
    internal static Holder242 Instance;
}

internal sealed class Holder243
{
    public static Holder243 Instance;
}

internal sealed class Holder244
{
    internal static Holder244 Instance;
}

internal sealed class Holder245
{
    public static Holder245 Instance;
}

internal sealed class Holder246
{
    public static Holder246 Instance;
}

internal sealed class Holder247
{
    public static Holder247 Instance;
}

internal sealed class Holder248
{
    internal static Holder248 Instance;
}

internal sealed class Holder249
{
    internal static Holder249 Instance;
}

internal sealed class Holder250
{
    internal static Holder250 Instance;
}

internal sealed class Holder251
{
    public static Holder251 Instance;
}

internal sealed class Holder252
{
    internal static Holder252 Instance;
}

internal sealed class Holder253
{
    public static Holder253 Instance;
}

internal sealed class Holder254
{
    public static Holder254 Instance;
}

internal sealed class Holder255
{
    internal static Holder255 Instance;
}

internal sealed class Holder256
{
    public static Holder256 Instance;
}

internal sealed class Holder257
{
    internal static Holder257 Instance;
}

internal sealed class Holder258
{
    public static Holder258 Instance;
}

internal sealed class Holder259
{
    public static Holder259 Instance;
}

internal sealed class Holder260
{
    internal static Holder260 Instance;
}

internal sealed class Holder261
{
    internal static Holder261 Instance;
}

internal sealed class Holder262
{
    internal static Holder262 Instance;
}

internal sealed class Holder263
{
    public static Holder263 Instance;
}

internal sealed class Holder264
{
    internal static Holder264 Instance;
}

internal sealed class Holder265
{
    internal static Holder265 Instance;
}

internal sealed class Holder266
{
    internal static Holder266 Instance;
}

internal sealed class Holder267
{
    public static Holder267 Instance;
}

internal sealed class Holder268
{
    public static Holder268 Instance;
}

internal sealed class Holder269
{
    public static Holder269 Instance;
}

internal sealed class Holder270
{
    internal static Holder270 Instance;
}

internal sealed class Holder271
{
    internal static Holder271 Instance;
}

internal sealed class Holder272
{
    internal static Holder272 Instance;
}

internal sealed class Holder273
{
    internal static Holder273 Instance;
}

internal sealed class Holder274
{
    public static Holder274 Instance;
}

internal sealed class Holder275
{
    internal static Holder275 Instance;
}

internal sealed class Holder276
{
    internal static Holder276 Instance;
}

internal sealed class Holder277
{
    internal static Holder277 Instance;
}

internal sealed class Holder278
{
    public static Holder278 Instance;
}

internal sealed class Holder279
{
    public static Holder279 Instance;
}

internal sealed class Holder280
{
    internal static Holder280 Instance;
}

internal sealed class Holder281
{
    internal static Holder281 Instance;
}

internal sealed class Holder282
{
    internal static Holder282 Instance;
}

internal sealed class Holder283
{
    public static Holder283 Instance;
}

internal sealed class Holder284
{
    public static Holder284 Instance;
}

internal sealed class Holder285
{
    internal static Holder285 Instance;
}

internal sealed class Holder286
{
    public static Holder286 Instance;
}

internal sealed class Holder287
{
    public static Holder287 Instance;
}

internal sealed class Holder288
{
    internal static Holder288 Instance;
}

internal sealed class Holder289
{
    public static Holder289 Instance;
}

internal sealed class Holder290
{
    public static Holder290 Instance;
}

internal sealed class Holder291
{
    internal static Holder291 Instance;
}

internal sealed class Holder292
{
    public static Holder292 Instance;
}

internal sealed class Holder293
{
    public static Holder293 Instance;
}

internal sealed class Holder294
{
    internal static Holder294 Instance;
}

internal sealed class Holder295
{
    public static Holder295 Instance;
}

internal sealed class Holder296
{
    public static Holder296 Instance;
}

internal sealed class Holder297
{
    public static Holder297 Instance;
}

internal sealed class Holder298
{
    internal static Holder298 Instance;
}

internal sealed class Holder299
{
    public static Holder299 Instance;
}

internal sealed class Holder300
{
    internal static Holder300 Instance;
}

internal sealed class Holder301
{
    public static Holder301 Instance;
}

internal sealed class Holder302
{
    internal static Holder302 Instance;
}

internal sealed class Holder303
{
    internal static Holder303 Instance;
}

internal sealed class Holder304
{
    internal static Holder304 Instance;
}

internal sealed class Holder305
{
    public static Holder305 Instance;
}

internal sealed class Holder306
{
    public static Holder306 Instance;
}

internal sealed class Holder307
{
    public static Holder307 Instance;
}

internal sealed class Holder308
{
    internal static Holder308 Instance;
}

internal sealed class Holder309
{
    internal static Holder309 Instance;
}

internal sealed class Holder310
{
    internal static Holder310 Instance;
}

internal sealed class Holder311
{
    internal static Holder311 Instance;
}

internal sealed class Holder312
{
    internal static Holder312 Instance;
}

internal sealed class Holder313
{
    internal static Holder313 Instance;
}

internal sealed class Holder314
{
    public static Holder314 Instance;
}

internal sealed class Holder315
{
    public static Holder315 Instance;
}

internal sealed class Holder316
{
    public static Holder316 Instance;
}

internal sealed class Holder317
{
    public static Holder317 Instance;
}

internal sealed class Holder318
{
    public static Holder318 Instance;
}

internal sealed class Holder319
{
    internal static Holder319 Instance;
}

internal sealed class Holder320
{
    internal static Holder320 Instance;
}

internal sealed class Holder321
{
    internal static Holder321 Instance;
}

internal sealed class Holder322
{
    internal static Holder322 Instance;
}

internal sealed class Holder323
{
    internal static Holder323 Instance;
}

internal sealed class Holder324
{
    internal static Holder324 Instance;
}

internal sealed class Holder325
{
    internal static Holder325 Instance;
}

internal sealed class Holder326
{
    public static Holder326 Instance;
}

internal sealed class Holder327
{
    internal static Holder327 Instance;
}

internal sealed class Holder328
{
    public static Holder328 Instance;
}

internal sealed class Holder329
{
    internal static Holder329 Instance;
}

internal sealed class Holder330
{
    internal static Holder330 Instance;
}

internal sealed class Holder331
{
    internal static Holder331 Instance;
}

internal sealed class Holder332
{
    internal static Holder332 Instance;
}

internal sealed class Holder333
{
    internal static Holder333 Instance;
}

internal sealed class Holder334
{
    internal static Holder334 Instance;
}

internal sealed class Holder335
{
    internal static Holder335 Instance;
}

internal sealed class Holder336
{
    public static Holder336 Instance;
}

internal sealed class Holder337
{
    internal static Holder337 Instance;
}

internal sealed class Holder338
{
    internal static Holder338 Instance;
}

internal sealed class Holder339
{
    internal static Holder339 Instance;
}

internal sealed class Holder340
{
    internal static Holder340 Instance;
}

internal sealed class Holder341
{
    internal static Holder341 Instance;
}

internal sealed class Holder342
{
    public static Holder342 Instance;
}

internal sealed class Holder343
{
    public static Holder343 Instance;
}

internal sealed class Holder344
{
    public static Holder344 Instance;
}

internal sealed class Holder345
{
    public static Holder345 Instance;
}

internal sealed class Holder346
{
    public static Holder346 Instance;
}

internal sealed class Holder347
{
    public static Holder347 Instance;
}

internal sealed class Holder348
{
    internal static Holder348 Instance;
}

internal sealed class Holder349
{
    internal static Holder349 Instance;
}

internal sealed class Holder350
{
    internal static Holder350 Instance;
}

internal sealed class Holder351
{
    internal static Holder351 Instance;
}

internal sealed class Holder352
{
    internal static Holder352 Instance;
}

internal sealed class Holder353
{
    internal static Holder353 Instance;
}

internal sealed class Holder354
{
    internal static Holder354 Instance;
}

internal sealed class Holder355
{
    internal static Holder355 Instance;
}

internal sealed class Holder356
{
    internal static Holder356 Instance;
}

internal sealed class Holder357
{
    internal static Holder357 Instance;
}

internal sealed class Holder358
{
    internal static Holder358 Instance;
}

internal sealed class Holder359
{
    internal static Holder359 Instance;
}

internal sealed class Holder360
{
    internal static Holder360 Instance;
}

internal sealed class Holder361
{
    public static Holder361 Instance;
}

internal sealed class Holder362
{
    internal static Holder362 Instance;
}

internal sealed class Holder363
{
    public static Holder363 Instance;
}

internal sealed class Holder364
{
    internal static Holder364 Instance;
}

internal sealed class Holder365
{
    public static Holder365 Instance;
}

internal sealed class Holder366
{
    internal static Holder366 Instance;
}

internal sealed class Holder367
{
    public static Holder367 Instance;
}

internal sealed class Holder368
{
    internal static Holder368 Instance;
}

internal sealed class Holder369
{
    internal static Holder369 Instance;
}

internal sealed class Holder370
{
    internal static Holder370 Instance;
}

internal sealed class Holder371
{
    internal static Holder371 Instance;
}

internal sealed class Holder372
{
    internal static Holder372 Instance;
}

internal sealed class Holder373
{
    internal static Holder373 Instance;
}

internal sealed class Holder374
{
    internal static Holder374 Instance;
}

internal sealed class Holder375
{
    internal static Holder375 Instance;
}

internal sealed class Holder376
{
    internal static Holder376 Instance;
}

internal sealed class Holder377
{
    internal static Holder377 Instance;
}

internal sealed class Holder378
{
    internal static Holder378 Instance;
}

internal sealed class Holder379
{
    internal static Holder379 Instance;
}

internal sealed class Holder380
{
    internal static Holder380 Instance;
}

internal sealed class Holder381
{
    internal static Holder381 Instance;
}

internal sealed class Holder382
{
    internal static Holder382 Instance;
}

internal sealed class Holder383
{
    internal static Holder383 Instance;
}

internal sealed class Holder384
{
    internal static Holder384 Instance;
}

internal sealed class Holder385
{
    internal static Holder385 Instance;
}

internal sealed class Holder386
{
    public static Holder386 Instance;
}

internal sealed class Holder387
{
    internal static Holder387 Instance;
}

internal sealed class Holder388
{
    public static Holder388 Instance;
}

internal sealed class Holder389
{
    public static Holder389 Instance;
}

internal sealed class Holder390
{
    public static Holder390 Instance;
}

internal sealed class Holder391
{
    internal static Holder391 Instance;
}

internal sealed class Holder392
{
    public static Holder392 Instance;
}

internal sealed class Holder393
{
    internal static Holder393 Instance;
}

internal sealed class Holder394
{
    public static Holder394 Instance;
}

internal sealed class Holder395
{
    public static Holder395 Instance;
}

internal sealed class Holder396
{
    public static Holder396 Instance;
}

internal sealed class Holder397
{
    internal static Holder397 Instance;
}

internal sealed class Holder398
{
    internal static Holder398 Instance;
}

internal sealed class Holder399
{
    internal static Holder399 Instance;
}

internal sealed class Holder400
{
    internal static Holder400 Instance;
}

internal sealed class Holder401
{
    public static Holder401 Instance;
}

internal sealed class Holder402
{
    public static Holder402 Instance;
}

internal sealed class Holder403
{
    internal static Holder403 Instance;
}

internal sealed class Holder404
{
    internal static Holder404 Instance;
}

internal sealed class Holder405
{
    internal static Holder405 Instance;
}

internal sealed class Holder406
{
    internal static Holder406 Instance;
}

internal sealed class Holder407
{
    internal static Holder407 Instance;
}

internal sealed class Holder408
{
    internal static Holder408 Instance;
}

internal sealed class Holder409
{
    internal static Holder409 Instance;
}

internal sealed class Holder410
{
    internal static Holder410 Instance;
}

internal sealed class Holder411
{
    internal static Holder411 Instance;
}

internal sealed class Holder412
{
    public static Holder412 Instance;
}

internal sealed class Holder413
{
    public static Holder413 Instance;
}

internal sealed class Holder414
{
    public static Holder414 Instance;
}

internal sealed class Holder415
{
    public static Holder415 Instance;
}

internal sealed class Holder416
{
    public static Holder416 Instance;
}

internal sealed class Holder417
{
    public static Holder417 Instance;
}

internal sealed class Holder418
{
    public static Holder418 Instance;
}

internal sealed class Holder419
{
    public static Holder419 Instance;
}

internal sealed class Holder420
{
    public static Holder420 Instance;
}

internal sealed class Holder421
{
    internal static Holder421 Instance;
}

internal sealed class Holder422
{
    internal static Holder422 Instance;
}

internal sealed class Holder423
{
    internal static Holder423 Instance;
}

internal sealed class Holder424
{
    public static Holder424 Instance;
}

internal sealed class Holder425
{
    public static Holder425 Instance;
}

internal sealed class Holder426
{
    internal static Holder426 Instance;
}

internal sealed class Holder427
{
    internal static Holder427 Instance;
}

internal sealed class Holder428
{
    internal static Holder428 Instance;
}

internal sealed class Holder429
{
    internal static Holder429 Instance;
}

internal sealed class Holder430
{
    public static Holder430 Instance;
}

internal sealed class Holder431
{
    internal static Holder431 Instance;
}

internal sealed class Holder432
{
    public static Holder432 Instance;
}

internal sealed class Holder433
{
    internal static Holder433 Instance;
}

internal sealed class Holder434
{
    internal static Holder434 Instance;
}

internal sealed class Holder435
{
    public static Holder435 Instance;
}

internal sealed class Holder436
{
    public static Holder436 Instance;
}

internal sealed class Holder437
{
    public static Holder437 Instance;
}

internal sealed class Holder438
{
    internal static Holder438 Instance;
}

internal sealed class Holder439
{
    public static Holder439 Instance;
}

internal sealed class Holder440
{
    public static Holder440 Instance;
}

internal sealed class Holder441
{
    internal static Holder441 Instance;
}

internal sealed class Holder442
{
    public static Holder442 Instance;
}

internal sealed class Holder443
{
    internal static Holder443 Instance;
}

internal sealed class Holder444
{
    public static Holder444 Instance;
}

internal sealed class Holder445
{
    public static Holder445 Instance;
}

internal sealed class Holder446
{
    public static Holder446 Instance;
}

internal sealed class Holder447
{
    public static Holder447 Instance;
}

internal sealed class Holder448
{
    public static Holder448 Instance;
}

internal sealed class Holder449
{
    internal static Holder449 Instance;
}

internal sealed class Holder450
{
    internal static Holder450 Instance;
}

internal sealed class Holder451
{
    internal static Holder451 Instance;
}

internal sealed class Holder452
{
    public static Holder452 Instance;
}

internal sealed class Holder453
{
    public static Holder453 Instance;
}

internal sealed class Holder454
{
    internal static Holder454 Instance;
}

internal sealed class Holder455
{
    public static Holder455 Instance;
}

internal sealed class Holder456
{
    public static Holder456 Instance;
}

internal sealed class Holder457
{
    internal static Holder457 Instance;
}

internal sealed class Holder458
{
    public static Holder458 Instance;
}

internal sealed class Holder459
{
    public static Holder459 Instance;
}

internal sealed class Holder460
{
    public static Holder460 Instance;
}

internal sealed class Holder461
{
    public static Holder461 Instance;
}

internal sealed class Holder462
{
    public static Holder462 Instance;
}
